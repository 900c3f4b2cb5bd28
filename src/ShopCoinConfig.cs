/*
 * Shop config whose entries are coin packs, each with an amount and an effect object; lookup and
 * enumeration come from ShopItemDataConfig.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/商店金币配置", fileName = "ShopCoinConfig", order = 1009)]
public class ShopCoinConfig : ShopItemDataConfig<ShopCoinData>
{
}
[System.Serializable]
public class ShopCoinData : ShopItemData
{
    /// <summary>
    /// 金币的数量
    /// </summary>
    public int amount;
    /// <summary>
    /// 特效
    /// </summary>
    public GameObject effect;
}
