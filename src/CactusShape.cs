/*
 * Gives a cactus a random height and a random uniform size once, in Awake, and stretches its
 * sprite and box collider to match.
 */
using UnityEngine;

/// <summary>
/// 仙人掌
/// </summary>
public class CactusShape : RandomShape
{
    /// <summary>
    /// 标准高度
    /// </summary>
    private const float StandardHeight = 6.17f;

    private void Awake()
    {
        CreateShape();
    }

    /// <summary>
    /// 创建形状
    /// </summary>
    protected override void CreateShape()
    {
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        float height = Random.Range(GameParameter.cactusMinHeight, GameParameter.cactusMaxHeight);
        //精灵高度增高
        float heightChange = height - StandardHeight;
        sr.size = new Vector2(sr.size.x, height);
        col.size = new Vector2(col.size.x, col.size.y + heightChange);
        // The collider grows by the change from the 6.17 standard height, and its offset rises by
        // half that change so its bottom edge stays put. A height of 8 adds 1.83 to the collider
        // and 0.915 to its offset.
        col.offset = new Vector2(col.offset.x, col.offset.y + heightChange * 0.5f);
        float scale = Random.Range(GameParameter.cactusMinScale, GameParameter.cactusMaxScale);
        transform.localScale = new Vector3(scale, scale, 1);
    }
}
