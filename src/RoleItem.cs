using UnityEngine;
[System.Serializable]
public class RoleItem
{
    /// <summary>
    /// 名称，必须和资源目录一样
    /// </summary>
    public string name;
    /// <summary>
    /// 预设体名称
    /// </summary>
    public string prefabName;
    /// <summary>
    /// 相机的初始位置Y
    /// </summary>
    public float originalY;
}
