/*
 * Randomizes a stone's width and height and its circle mask tiling and offset, once in Start and
 * again on each GameManager.onRedrawMap. Every reroll starts from the scale and tiling cached in
 * Awake, so repeated redraws do not compound.
 */
using UnityEngine;

/// <summary>
/// 石头形状
/// </summary>
public class StoneShape : RandomShape
{
    /// <summary>
    /// 圆形遮罩名字
    /// </summary>
    private const string textureName = "_CircleMask";

    /// <summary>
    /// X轴（左）最小范围
    /// </summary>
    [HeaderAttribute("X、Y轴随机的大小范围")]
    [SerializeField]
    [Range(-1, 1)]
    private float xMinRange;

    /// <summary>
    /// X轴（左）最大范围
    /// </summary>
    [SerializeField]
    [Range(-1, 1)]
    private float xMaxRange;

    /// <summary>
    /// Y轴（上）最小范围
    /// </summary>
    [SerializeField]
    [Range(-1, 1)]
    private float yMinRange;

    /// <summary>
    /// Y轴（上）最大范围
    /// </summary>
    [SerializeField]
    [Range(-1, 1)]
    private float yMaxRange;

    private Transform trans;

    /// <summary>
    /// 遮罩材质球
    /// </summary>
    private Material material;

    /// <summary>
    /// 初始值
    /// </summary>
    private Vector2 initialTextureScale;

    /// <summary>
    /// 初始缩放
    /// </summary>
    private Vector3 initialScale;

    private void Awake()
    {
        trans = transform;
        // Renderer.material gives this renderer its own material instance, so the mask changes
        // below are not shared with other stones.
        material = GetComponent<SpriteRenderer>().material;
        initialTextureScale = material.GetTextureScale(textureName);
        initialScale = trans.localScale;
    }

    private void Start()
    {
        CreateShape();
        GameManager.instance.onRedrawMap += CreateShape;
    }

    /// <summary>
    /// 创建石头形状
    /// </summary>
    protected override void CreateShape()
    {
        Vector3 tempScale = initialScale;
        float xRandom = Random.Range(xMinRange, xMaxRange);
        float yRandom = Random.Range(yMinRange, yMaxRange);
        // The random ratio is added to the initial size. xRandom 0.2 makes the stone 1.2 times its
        // initial width, and a range value of -1 would give zero size.
        tempScale.x += tempScale.x * xRandom;
        tempScale.y += tempScale.y * yRandom;
        trans.localScale = tempScale;

        // Mask tiling scales by the same ratios as the stone, keeping the pattern in step with the
        // size. The mask offset is random between 0 and 1 on both axes.
        material.SetTextureScale(textureName, new Vector2(initialTextureScale.x + initialTextureScale.x * xRandom, initialTextureScale.y + initialTextureScale.y * yRandom));
        float offsetX = Random.value;
        float offsetY = Random.value;
        material.SetTextureOffset(textureName, new Vector2(offsetX, offsetY));
    }
}
