/*
 * Shop config whose entries are diamond packs, each with an amount; lookup and enumeration are
 * inherited.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/商店钻石配置", fileName = "ShopDiamondConfig", order = 1010)]
public class ShopDiamondConfig : ShopItemDataConfig<ShopDiamondData>
{
}
[System.Serializable]
public class ShopDiamondData : ShopItemData
{
    /// <summary>
    /// 钻石的数量
    /// </summary>
    public int amount;
}
