/*
 * Drives interstitial ads for the placement "ChaPing" through Polymer. Initial starts the SDK and
 * registers the load, show and close handlers. PlayInter shows the ad only if it is ready and then
 * stores a single close callback; with no ad ready the callback receives false at once. On close,
 * that callback receives true before the general onInterEvent listeners are told.
 */
using DG;
using System;
using UnityEngine;


public class UPAdsInterSDKManager : MonoBehaviour, IInterAdsManager
{
    public SDKUnitInfo sdkInfo { get; set; }

    public void Initial(SDKUnitInfo info)
    {
        sdkInfo = info;

        Polymer.PolyBaseApi.initPolyAdSDK(Polymer.UPConstant.SDKZONE_CHINA);
        Polymer.PolyBaseApi.setIntersitialLoadCallback(SDKData.UPADS_INTER_KEY, UPInterstitialLoadSuccess, UPInterstitialLoadFail);
        Polymer.UPSDK.UPInterstitialDidCloseCallback = UPInterstitialDidCloseCallback;
        Polymer.UPSDK.UPInterstitialDidShowCallback = UPInterstitialDidShowCallback;

    }

    public void PlayInter(System.Action<bool> callback)
    {
        // The callback is stored only for an ad that shows; the next PlayInter call replaces it.
        if (InterIsAvaliable())
        {
            onInterCloseEvent = callback;
            Polymer.PolyBaseApi.showInterstitialAd(SDKData.UPADS_INTER_KEY);
        }
        else if (callback != null)
        {
            callback(false);
        }
    }

    public bool InterIsAvaliable()
    {
        return Polymer.PolyBaseApi.isInterstitialReady(SDKData.UPADS_INTER_KEY);
    }

    // 添加插屏监听方法(包括加载完成事件,播放,和关闭事件)
    public void AddListener(System.Action<InterEventType, bool> callback)
    {
        onInterEvent += callback;
    }
    // 移除监听.
    public void RemoveListener(System.Action<InterEventType, bool> callback)
    {
        onInterEvent -= callback;
    }

    /// <summary>
    /// onInterCloseEvent holds one callback set by assignment in PlayInter, while onInterEvent
    /// collects listeners added through AddListener.
    /// </summary>
    public event System.Action<bool> onInterCloseEvent;
    public event System.Action<InterEventType, bool> onInterEvent;

    private void UPInterstitialLoadSuccess(string s1, string s2)
    {
        if (onInterEvent != null)
        {
            onInterEvent(InterEventType.OnInterLoaded, true);
        }
    }

    private void UPInterstitialLoadFail(string s1, string s2)
    {
        if (onInterEvent != null)
        {
            onInterEvent(InterEventType.OnInterLoaded, false);
        }
    }

    private void UPInterstitialDidShowCallback(string s1, string s2)
    {
        if (onInterEvent != null)
        {
            // The show event passes false as its bool, unlike load and close.
            onInterEvent(InterEventType.OnInterPlay, false);
        }
    }


    /// <summary>
    /// The caller's callback runs before the broadcast, and both always report success.
    /// </summary>
    private void UPInterstitialDidCloseCallback(string s1, string s2)
    {
        if (onInterCloseEvent != null)
        {
            onInterCloseEvent(true);
        }
        if (onInterEvent != null)
        {
            onInterEvent(InterEventType.OnInterClose, true);
        }
    }

}
