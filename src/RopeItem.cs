using UnityEngine;
[System.Serializable]
public class RopeItem
{
    /// <summary>
    /// 名称，必须和资源目录一样
    /// </summary>
    public string name;
    /// <summary>
    /// 宽度
    /// </summary>
    public float width;
    /// <summary>
    /// 绳子的弹性
    /// </summary>
    public float bodyFlex;
    /// <summary>
    /// 踹击范围
    /// </summary>
    public float headRange;
    /// <summary>
    /// 材质
    /// </summary>
    public Material material;
}
