/*
 * Wraps the Polymer banner API behind IBannerAdsManager using the placement "HengFu" at the top of
 * the screen. Initial reports the banner as loaded right away if the SDK is already initialized;
 * otherwise it starts SDK initialization. SDK show and hide callbacks are forwarded to
 * onBannerEvent. A local flag makes ShowBanner and HideBanner do nothing when repeated.
 */
using DG;
using System;
using UnityEngine;


public class UPAdsBannerSDKManager : MonoBehaviour, IBannerAdsManager
{
    public SDKUnitInfo sdkInfo { get; set; }

    private bool bannerIsShowing = false;

    public void Initial(SDKUnitInfo info)
    {
        sdkInfo = info;

        // The loaded event fires here synchronously, so only listeners added before Initial
        // receive it.
        if (Polymer.PolyBaseApi.inited)
        {
          
            BannerSuccessToLoad();
        }
        else
        {
            Polymer.PolyBaseApi.initPolyAdSDK(Polymer.UPConstant.SDKZONE_CHINA);
        }

        // These are plain assignments to shared SDK fields, so they replace any handler set there
        // earlier.
        Polymer.UPSDK.UPBannerDidShowCallback = UPBannerDidShowCallback;
        Polymer.PolyBaseApi.UPBannerDidHideCallback = UPBannerDidHideCallback;
    }

    public void ShowBanner()
    {
        // The flag is set when the show is requested, not when the SDK confirms it, so a failed
        // show still counts as showing.
        if (bannerIsShowing)
            return;

        Polymer.PolyBaseApi.showBannerAdAtTop(SDKData.UPADS_BANNER_KEY);
        bannerIsShowing = true;
    }

    public void HideBanner()
    {
        if (!bannerIsShowing)
            return;

        Polymer.PolyBaseApi.hideBannerAdAtTop();
        bannerIsShowing = false;
    }

    public bool BannerIsShowing()
    {
        return bannerIsShowing;
    }

    public bool BannerIsAvaliable()
    {
        // Availability only means the SDK is initialized, not that a banner has been loaded.
        return Polymer.PolyBaseApi.inited;

    }

    // 添加banner监听方法(包括加载banner完成事件,banner显示,和隐藏事件)
    public void AddListener(System.Action<BannerEventType, bool> callback)
    {
        onBannerEvent += callback;
    }
    // 移除监听.
    public void RemoveListener(System.Action<BannerEventType, bool> callback)
    {
        onBannerEvent -= callback;
    }

    public event System.Action<BannerEventType, bool> onBannerEvent;


    private void UPBannerDidShowCallback(string s1, string s2)
    {
        if (onBannerEvent != null)
        {
            // Show and hide always pass false; only the load events carry a real success value.
            onBannerEvent(BannerEventType.OnBannerShow, false);
        }
    }

    private void UPBannerDidHideCallback(bool isTop)
    {
        if (onBannerEvent != null)
        {
            onBannerEvent(BannerEventType.OnBannerHide, false);
        }
    }




    public void BannerSuccessToLoad()
    {
        if (onBannerEvent != null)
        {
            onBannerEvent(BannerEventType.OnBannerLoaded, true);
        }
    }

    public void BannerFailToLoad()
    {
        if (onBannerEvent != null)
        {
            onBannerEvent(BannerEventType.OnBannerLoaded, false);
        }
    }




}
