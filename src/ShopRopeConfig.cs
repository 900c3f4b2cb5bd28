/*
 * Shop config for ropes; its entries add nothing to the shared shop fields.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "创建配置文件/商店绳子配置", fileName = "ShopRopeConfig", order = 1008)]
public class ShopRopeConfig : ShopItemDataConfig<ShopRopeData>
{
}
[System.Serializable]
public class ShopRopeData : ShopItemData
{
}
