/*
 * Generic base for shop entries: it fixes the data type each entry is filled from and declares the
 * select and purchase-callback hooks.
 */
using UnityEngine;

/// <summary>
/// 商店物品基类
/// </summary>
public abstract class ShopItemBase<T> : MonoBehaviour where T : ShopItemData
{
    #region 方法
    public abstract void SetInfo(T data);

    public abstract void SetSelect(bool isSelect);

    protected abstract void PurchaseCallcak();
    #endregion
}
