/*
 * Hands cash purchases and restores to the DG store behind IPurchasingManager. A purchase reports
 * whether the product was paid, with its id; a restore succeeds only if the store finds products,
 * and passes their ids joined by commas.
 */
using DG;
using System;
using System.Collections.Generic;
using UnityEngine;


public class DGIAPSDKManager : MonoBehaviour, IPurchasingManager
{
    public SDKUnitInfo sdkInfo { get; set; }

    // The store knows the products itself, so the item list from the config is not needed here.
    public void Initial(SDKUnitInfo info, List<ItemUnit> itemsList)
    {
        sdkInfo = info;
    }

    public void PurchaseItem(string itemID, Action<bool, string> callback)
    {
        Store.Purchase(itemID, (paid) =>
        {
            callback(paid, itemID);
        });
    }

    public void RestorePurchase(Action<bool, string> callback)
    {
        Store.Restore((itemIDs) =>
        {
            callback(itemIDs.Length > 0, string.Join(",", itemIDs));
        });
    }
}
