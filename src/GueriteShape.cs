/*
 * Makes each instance a random number of storeys taller and a random uniform scale, once in Awake.
 */
using UnityEngine;

/// <summary>
/// 信鸽巢
/// </summary>
public class GueriteShape : RandomShape
{
    /// <summary>
    /// 每层楼高度
    /// </summary>
    private const float StoreyHeight = 1.5f;

    private void Awake()
    {
        CreateShape();

    }

    protected override void CreateShape()
    {
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        // This is the int overload of Random.Range, which excludes its maximum, so storey runs
        // from gueriteMinStorey to gueriteMaxStorey minus one.
        int storey = Random.Range(GameParameter.gueriteMinStorey, GameParameter.gueriteMaxStorey);
        float height = storey * StoreyHeight;
        // Height is added to the prefab's existing sprite and collider height rather than set
        // outright. Three storeys add 4.5 to both and raise the collider offset by 2.25, so the
        // collider's bottom stays fixed.
        sr.size = new Vector2(sr.size.x, sr.size.y + height);
        col.size = new Vector2(col.size.x, col.size.y + height);
        col.offset = new Vector2(col.offset.x, col.offset.y + height * 0.5f);
        float scale = Random.Range(GameParameter.gueriteMinScale, GameParameter.gueriteMaxScale);
        transform.localScale = new Vector3(scale, scale, 1);
    }
}
