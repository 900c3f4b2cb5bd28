using UnityEngine;
/// <summary>
/// 商店的每一项数据
/// </summary>
[System.Serializable]
public abstract class ShopItemData
{
    public int price;
    /// <summary>
    /// 物品名称
    /// </summary>
    public string name;
    public string englishName;
    /// <summary>
    /// 图标
    /// </summary>
    public Sprite sprite;
}
