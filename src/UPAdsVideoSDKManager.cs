/*
 * Drives rewarded video ads for the placement "JiLi" through Polymer. Initial starts the SDK and
 * registers the open, close, reward and abandon handlers. A successful load is broadcast, but no
 * failure handler is registered. The reward handler and the abandon handler each count as the
 * close of a PlayVideo call. They pass true or false to the stored callback and then to the
 * listeners.
 */
using DG;
using System;
using UnityEngine;


public class UPAdsVideoSDKManager : MonoBehaviour, IVideoAdsManager
{
    public SDKUnitInfo sdkInfo { get; set; }

    public void Initial(SDKUnitInfo info)
    {
        sdkInfo = info;

        Polymer.PolyBaseApi.initPolyAdSDK(Polymer.UPConstant.SDKZONE_CHINA);

        Polymer.UPSDK.UPRewardDidOpenCallback = UPRewardDidOpenCallback;
        Polymer.UPSDK.UPRewardDidCloseCallback = UPRewardDidCloseCallback;
        Polymer.UPSDK.UPRewardDidGivenCallback = UPRewardDidGivenCallback;
        Polymer.UPSDK.UPRewardDidAbandonCallback = UPRewardDidAbandonCallback;
        // Passing null for the failure handler means load failures raise no event.
        Polymer.PolyBaseApi.setRewardVideoLoadCallback(RewardSuccessToLoad, null);
    }

    public void PlayVideo(System.Action<bool> callback)
    {
        // As with interstitials, the callback is kept only for a video that shows, and the next
        // call replaces it.
        if (Polymer.PolyBaseApi.isRewardReady())
        {
            onVideoCloseEvent = callback;
            Polymer.PolyBaseApi.showRewardAd(SDKData.UPADS_REWARD_KEY);
        }
        else if (callback != null)
        {
            callback(false);
        }
    }

    public bool VideoIsAvaliable()
    {
        return Polymer.PolyBaseApi.isRewardReady();
    }

    // 添加激励视频监听方法(包括加载完成事件,播放,和关闭事件)
    public void AddListener(System.Action<VideoEventType, bool> callback)
    {
        onVideoEvent += callback;
    }
    // 移除监听.
    public void RemoveListener(System.Action<VideoEventType, bool> callback)
    {
        onVideoEvent -= callback;
    }

    public event System.Action<bool> onVideoCloseEvent;
    public event System.Action<VideoEventType, bool> onVideoEvent;

    private void UPRewardDidOpenCallback(string s1, string s2)
    {
        if (onVideoEvent != null)
        {
            onVideoEvent(VideoEventType.OnVideoPlay, true);
        }
    }

    /// <summary>
    /// Left empty, so a plain close raises nothing. The outcome comes only from the reward or
    /// abandon handlers.
    /// </summary>
    private void UPRewardDidCloseCallback(string s1, string s2)
    {
    }

    /// <summary>
    /// Receiving the reward is reported as a successful close.
    /// </summary>
    private void UPRewardDidGivenCallback(string s1, string s2)
    {
        if (onVideoCloseEvent != null)
        {
            onVideoCloseEvent(true);
        }
        if (onVideoEvent != null)
        {
            onVideoEvent(VideoEventType.OnVideoClose, true);
        }
    }

    /// <summary>
    /// Abandoning reports false both to the caller's callback and to the listeners.
    /// </summary>
    private void UPRewardDidAbandonCallback(string s1, string s2)
    {
        if (onVideoCloseEvent != null)
        {
            onVideoCloseEvent(false);
        }
        if (onVideoEvent != null)
        {
            onVideoEvent(VideoEventType.OnVideoClose, false);
        }
    }

    private void RewardSuccessToLoad(string s1, string s2)
    {
        if (onVideoEvent != null)
        {
            onVideoEvent(VideoEventType.OnVideoLoaded, true);
        }
    }

  
}
