using UnityEngine;

/// <summary>
/// 随机出现外形
/// </summary>
public abstract class RandomShape : MonoBehaviour
{
    /// <summary>
    /// 创建形状
    /// </summary>
    protected abstract void CreateShape();
}
