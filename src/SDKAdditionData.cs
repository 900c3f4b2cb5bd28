/*
 * Holds runtime ad and review settings: a review-mode flag, a banner flag, an interstitial count,
 * and per-network int values for video and interstitial ads. It also has two static flags kept in
 * PlayerPrefs, so they outlive any instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDKAdditionData
{
    public bool verifyMode;//提审模式
    public bool showBanner;//是否显示banner
    public int interCount;
    public Dictionary<VideoAdsSDKType, int> videoChance = new Dictionary<VideoAdsSDKType, int>();
    public Dictionary<InterAdsSDKType, int> interChance = new Dictionary<InterAdsSDKType, int>();

    /// <summary>
    /// Stored as 1 or 0; a missing key or any value other than 1 reads as false.
    /// </summary>
    public static bool AlreadyPurchase
    {
        set
        {
            PlayerPrefs.SetInt("AlreadyPurchase", value ? 1 : 0);
        }
        get
        {
            return PlayerPrefs.GetInt("AlreadyPurchase", 0) == 1;
        }
    }

    public static bool AlreadyReview
    {
        set
        {
            PlayerPrefs.SetInt("AlreadyReview", value ? 1 : 0);
        }
        get
        {
            return PlayerPrefs.GetInt("AlreadyReview", 0) == 1;
        }
    }
}
