/*
 * Base shaping for trees. Awake records the trunk's starting scale and then calls the virtual
 * CreateShape. A subclass override therefore runs, calls this version first and builds on the
 * resized trunk. This version stretches the trunk by random ratios, scales and shifts its speckle
 * mask to match, and places one tree top.
 */
using UnityEngine;

/// <summary>
/// 树形状
/// </summary>
public class TreeShape : RandomShape
{
    /// <summary>
    /// 光斑秘钥
    /// </summary>
    private const string textureName = "_SpeckleMask";

    /// <summary>
    /// 树干
    /// </summary>
    [SerializeField]
    [HeaderAttribute("树干")]
    protected GameObject trunk;

    /// <summary>
    /// 树顶
    /// </summary>
    [SerializeField]
    [HeaderAttribute("树顶形状")]
    protected GameObject[] treeTops;

    /// <summary>
    /// This tint is applied to whichever top prefab is instantiated.
    /// </summary>
    [SerializeField]
    [HeaderAttribute("树顶颜色")]
    protected Color treeTopColor;

    /// <summary>
    /// 初始缩放系数
    /// </summary>
    protected Vector3 originalScale;

    protected virtual void Awake()
    {
        originalScale = trunk.transform.localScale;
        CreateShape();
    }

    protected override void CreateShape()
    {
        Transform trunkTrans = trunk.transform;

        Material textureMtl = trunk.GetComponent<SpriteRenderer>().material;
        Vector2 textureScale = textureMtl.GetTextureScale(textureName);
        Vector3 treeScale = trunkTrans.localScale;
        //在缩放百分比的范围内随机赋值
        float xValue = Random.Range(GameParameter.treeMinWidth - 1, GameParameter.treeMaxWidth - 1);
        float yValue = Random.Range(GameParameter.treeMinHeight - 1, GameParameter.treeMaxHeight - 1);
        treeScale.x += treeScale.x * xValue;
        treeScale.y += treeScale.y * yValue;
        trunkTrans.localScale = treeScale;

        //偏移输入的Mask随机光斑出现的数量
        textureMtl.SetTextureScale(textureName, new Vector2(textureScale.x + textureScale.x * xValue, textureScale.y + textureScale.y * yValue));
        
        //在树干随机光斑出现的位置
        float offsetX = Random.value;
        float offsetY = Random.value;
        textureMtl.SetTextureOffset(textureName, new Vector2(offsetX, offsetY));

        //创建树顶
        int treeIndex = treeTops.Length > 1 ? Random.Range(0, treeTops.Length) : 0;
        // The top sits at the trunk's new y scale less 0.03, slightly nearer on z. It is scaled by
        // the width factor only, so wider trunks get proportionally wider tops.
        Vector3 topPos = new Vector3(0, treeScale.y - 0.03f, -0.1f);
        Vector3 topScale = new Vector3(1 + xValue, 1 + xValue, 1);
        Transform top = Instantiate(treeTops[treeIndex], transform).transform;
        top.localPosition = topPos;
        top.localScale = topScale;
        top.GetComponent<SpriteRenderer>().color = treeTopColor;
    }
}
