/*
 * Declares the contracts and option lists for the SDK layer: which SDK packages exist, which
 * online parameter keys are read, and which provider serves each role (ads, purchases, sharing,
 * reviews, leaderboards, analytics and feedback). It also defines one manager interface per role.
 * Every manager carries an SDKUnitInfo and is set up through Initial. Results of user-facing
 * actions come back through callbacks rather than return values.
 */
using UnityEngine;
using System;

#region ========================SDK========================

//SDK包类型
public enum SDKPackageType
{
    DG,
    GoogleIAP,
    Share,
    Vungle,
    UnityAds,
    Admob,
    FaceBookAds,
    UPAds,
    Appodeal,
    FaceBookAnalystic,
    Umeng,
    AliFeedback,
    Adjust,
    GameCenter,
    Unidentify,
}

//在线参数类型
public enum DGParamsType
{
    ZYVersion,
    ZYIrate,
    ZYBug,
    ZYAdgame,
    Inter_UnityAds,
    Inter_Admob,
    Inter_Vungle,
    Inter_Facebook,
    Video_UnityAds,
    Video_Vungle,
    Video_Facebook,
    ShowBanner,
    InterCount,
    MiniProgram,
    VerifyMode,
}

#endregion

#region ========================广告========================

//广告SDK类型
public enum VideoAdsSDKType
{
    AdmobVideo,
    UnityAdsVideo,
    VungleVideo,
    FaceBookAdsVideo,
    UPAdsVideo,
    AppodealVideo,
}

//广告SDK类型
public enum InterAdsSDKType
{
    AdmobInter,
    UnityAdsInter,
	VungleInter,
	FaceBookAdsInter,
	UPAdsInter,
    AppodealInter,  
}

//Banner广告类型
public enum BannerAdsSDKType
{
    AdmobBanner,
	FaceBookAdsBanner,
	UPAdsBanner,
    AppodealBanner,
}

#endregion


#region ========================支付========================

public enum IAPSDKType
{
    DGIAP,
    GoogleIAP,
}

#endregion

#region ========================分享========================

public enum ShareSDKType
{
    Share,
}

#endregion

#region ========================评价========================

public enum ReviewSDKType
{
    DGReview,
}

#endregion

						  
#region ========================GameCenter========================

public enum GameCenterSDKType
{
    GameCenter,
}

#endregion

#region ========================数据统计========================
public enum AnalysticSDKType
{
    Umeng,
    FaceBookAnalystic,
    Adjust,
}
#endregion

#region ========================客服========================
public enum FeedbackSDKType
{
    AliFeedback,
}
#endregion


#region 广告参数

//广告事件类型
public enum VideoEventType
{
    /// <summary>
    /// Each video event is raised together with a bool, which matches the Action&lt;VideoEventType,
    /// bool&gt; listener signature.
    /// </summary>
    OnVideoLoaded,
    OnVideoPlay,
    OnVideoClose,
}

//广告事件类型
public enum InterEventType
{
    OnInterLoaded,
    OnInterPlay,
    OnInterClose,
}

//广告接口
public interface IAdsManager
{
    /// <summary>
    /// Combines video, interstitial and banner playback in one contract, while the interfaces below
    /// split those roles apart.
    /// </summary>
    SDKUnitInfo sdkInfo { get; set; }

    void Initial(SDKUnitInfo info);
    /// <summary>
    /// Both play calls return nothing, so callers learn the outcome only through the
    /// Action&lt;bool&gt; callback.
    /// </summary>
    void PlayAds_Video(Action<bool> callback);
    void PlayAds_Inter(Action<bool> callback);
    void ShowBanner();
    void HideBanner();
    bool VideoIsAvaliable();
    bool InterIsAvaliable();
    bool BannerIsAvaliable();
}

//广告接口
public interface IVideoAdsManager 
{
    /// <summary>
    /// Listeners can subscribe either through these events or through AddListener and
    /// RemoveListener, which take the same Action&lt;VideoEventType, bool&gt; shape as
    /// onVideoEvent.
    /// </summary>
    event Action<bool> onVideoCloseEvent;   
    event Action<VideoEventType, bool> onVideoEvent;
    SDKUnitInfo sdkInfo { get; set; }

    void Initial(SDKUnitInfo info);
    void AddListener(Action<VideoEventType, bool> callback);
    void RemoveListener(Action<VideoEventType, bool> callback);
    void PlayVideo(Action<bool> callback);
    bool VideoIsAvaliable();
}

//广告接口
public interface IInterAdsManager 
{
    /// <summary>
    /// Mirrors the video contract for interstitials, with InterEventType in place of
    /// VideoEventType.
    /// </summary>
    event Action<bool> onInterCloseEvent; 
    event Action<InterEventType, bool> onInterEvent; 

    SDKUnitInfo sdkInfo { get; set; }

    void Initial(SDKUnitInfo info);
    void AddListener(Action<InterEventType, bool> callback);
    void RemoveListener(Action<InterEventType, bool> callback);
    void PlayInter(Action<bool> callback);
    bool InterIsAvaliable();
}

#endregion


#region 旗舰版Banner广告参数

//广告事件类型
public enum BannerEventType
{
    OnBannerLoaded,
    OnBannerShow,
    OnBannerHide,
}

//Banner广告接口
public interface IBannerAdsManager
{
    /// <summary>
    /// Unlike the video and interstitial contracts, banners have no play callback. Their state is
    /// queried through BannerIsShowing and BannerIsAvaliable and reported through onBannerEvent.
    /// </summary>
    event Action<BannerEventType, bool> onBannerEvent;
    SDKUnitInfo sdkInfo { get; set; }

    void Initial(SDKUnitInfo info);
    void AddListener(Action<BannerEventType, bool> callback);
    void RemoveListener(Action<BannerEventType, bool> callback);
    void ShowBanner();
    void HideBanner();
    bool BannerIsShowing();
    bool BannerIsAvaliable();
}

#endregion


#region 分享参数

//分享类型
public enum ShareContentType
{ 
    LocalImage,
    ScreenShot
}

public interface IShareManager
{
    SDKUnitInfo sdkInfo { get; set; }
    void Initial(SDKUnitInfo info);
    /// <summary>
    /// contentType chooses between sharing a local image and sharing a screenshot; the outcome
    /// arrives through the callback.
    /// </summary>
    void Share(Action<bool> callback, ShareContentType contentType);
}

#endregion

#region 评价参数

public interface IReviewManager
{
    SDKUnitInfo sdkInfo { get; set; }
    void Initial(SDKUnitInfo info);
    void Review(Action<bool> callback);
}

#endregion

#region IAP参数


public interface IPurchasingManager
{
    SDKUnitInfo sdkInfo { get; set; }
    /// <summary>
    /// This is the only contract that takes the ItemUnit list at initialisation. PurchaseItem
    /// addresses items by a string id, and both calls report a bool and a string through the
    /// callback.
    /// </summary>
    void Initial(SDKUnitInfo info, System.Collections.Generic.List<ItemUnit> itemsList);
    void PurchaseItem(string itemID, Action<bool, string> callback);
    void RestorePurchase(Action<bool, string> callback);
}

#endregion

#region 游戏中心参数

public interface IGameCenterManager
{
    SDKUnitInfo sdkInfo { get; set; }
    void Initial(SDKUnitInfo info);
    void ShowLeaderBoard();
    /// <summary>
    /// Takes a 64-bit score and, like ShowLeaderBoard, returns no result.
    /// </summary>
    void SubmitScores(long scores);
}

#endregion

#region 数据统计

public interface IAnalysticManager
{
    SDKUnitInfo sdkInfo { get; set; }
    void Initial(SDKUnitInfo info);
    //购买
    void Payment(double cash, double currency, int channel);
    /// <summary>
    /// This overload records a purchase by product id, with an amount and unit price instead of a
    /// single currency figure.
    /// </summary>
    void Payment(double cash, string productID, int amount, double price, int channel);
    //购买道具
    void BuyItem(string itemName, int number, double price);
    //消费道具
    void UseItem(string itemName, int number, double price);
    //奖励道具
    void BonusCount(int currency, int source);
    //等级
    void PlayerLevel(int level);
    //开始关卡
    void StartLevel(string levelName);
    //完成关卡
    void FinishLevel(string levelName);
    //失败关卡
    void FailLevel(string levelName);
    //开始页面
    void OpenPage(string pageName);
    //自定义事件
    void EventCount(string eventID);
    /// <summary>
    /// This overload adds a label string to the custom event.
    /// </summary>
    void EventCount(string eventID,string label);
}
#endregion

#region 客服参数
public interface IFeedbackManager
{
    SDKUnitInfo sdkInfo { get; set; }
    void Initial(SDKUnitInfo info);
    /// <summary>
    /// Apart from setup, the only entry is opening the feedback view, with no callback.
    /// </summary>
    void ShowFeedback();
}

#endregion
