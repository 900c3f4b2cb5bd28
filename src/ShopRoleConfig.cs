/*
 * Shop config whose role entries each carry a prefab; lookup and enumeration are inherited.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/商店人物配置", fileName = "ShopRoleConfig", order = 1007)]
public class ShopRoleConfig : ShopItemDataConfig<ShopRoleData>
{
}
[System.Serializable]
public class ShopRoleData : ShopItemData
{
    /// <summary>
    /// 预设体
    /// </summary>
    public GameObject prefab;
}
