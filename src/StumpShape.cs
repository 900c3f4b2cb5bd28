/*
 * Randomly resizes and possibly mirrors a stump and slides its speckle mask vertically. This
 * happens in Start and again on every GameManager.onRedrawMap, always starting from the scale
 * cached in Awake.
 */
using UnityEngine;

public class StumpShape : RandomShape
{
    /// <summary>
    /// 光斑遮罩XY位置
    /// </summary>
    private const string textureName = "_SpeckleMask";

    /// <summary>
    /// 树干
    /// </summary>
    [SerializeField]
    [HeaderAttribute("树干")]
    private SpriteRenderer treeStump;

    /// <summary>
    /// 缩放范围
    /// </summary>
    [HeaderAttribute("缩放范围")]
    [SerializeField]
    [Range(-1, 1)]
    private float minScale;
    [SerializeField]
    [Range(-1, 1)]
    private float maxScale;

    private Transform trans;

    private Material material;

    private Vector3 initialScale;

    private void Awake()
    {
        trans = transform;
        // The material comes from the treeStump renderer, which may be a different object from the
        // one being scaled.
        material = treeStump.material;
        initialScale = trans.localScale;
    }

    private void Start()
    {
        CreateShape();
        GameManager.instance.onRedrawMap += CreateShape;
    }

    protected override void CreateShape()
    {
        float yScale = Random.Range(minScale, maxScale);
        Vector3 tempScale = initialScale;
        // The single random ratio scales all three axes, so 0.25 turns (1,1,1) into
        // (1.25,1.25,1.25). The int Random.Range(0, 2) returns 0 or 1, so about half the stumps
        // are mirrored on x.
        tempScale += tempScale * yScale;
        if(Random.Range(0,2) == 1)
        {
            tempScale.x = -tempScale.x;
        }
        trans.localScale = tempScale;

        float offsetY = Random.value;
        // Only the mask's y offset is randomized; x stays 0.
        material.SetTextureOffset(textureName, new Vector2(0, offsetY));
    }
}
