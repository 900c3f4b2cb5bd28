/*
 * Connects game code to a set of pluggable SDK back ends through one object that persists across
 * scenes. On the first Awake it reads a config and adds helper components. For each SDK the config
 * selects in each category, it creates an instance through SDKFactory, initialises it and stores
 * it in that category's dictionary, keyed by the SDK type enum. Three seconds later it builds
 * additionData from remote parameters; PlayVideo, PlayInter and ShowBanner read their ad weights
 * and banner switch from it. Public methods look up the requested SDK and forward the call,
 * returning false or calling back with failure when it is absent. Ad SDK events come back through
 * three handlers, which re-raise them on the public action fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKBinding : Singleton<SDKBinding>
{
    /// <summary>
    /// Raised for every event from any registered banner SDK, before BannerEventHandler's own
    /// switch runs. Subscribe with += and remove with -=, as SDKDemo does.
    /// </summary>
    public Action<BannerEventType, bool> onBannerEvent;
    /// <summary>
    /// Raised for every event from any registered interstitial SDK, ahead of InterEventHandler's
    /// internal switch.
    /// </summary>
    public Action<InterEventType, bool> onInterEvent;
    /// <summary>
    /// Raised for every event from any registered video SDK, ahead of VideoEventHandler's internal
    /// switch.
    /// </summary>
    public Action<VideoEventType, bool> onVideoEvent;

    /// <summary>
    /// Assigned only by InitAdditionData, which runs three seconds after the first Awake. It holds
    /// the banner switch and the per-SDK ad weights.
    /// </summary>
    public SDKAdditionData additionData;
    
    /// <summary>
    /// Static, so it outlives this component and scene loads. Only the first Awake in the process
    /// runs initialisation, even if more copies of this component appear later.
    /// </summary>
    private static bool alreadyInitial = false;

    /// <summary>
    /// One dictionary per SDK category, keyed by the SDK type enum. Each is filled once by
    /// InitSDKByConfig and only read afterwards. A type missing from its dictionary makes the
    /// matching public call fail.
    /// </summary>
    private Dictionary<IAPSDKType, IPurchasingManager> iapSDKDic = new Dictionary<IAPSDKType, IPurchasingManager>();
    private Dictionary<ReviewSDKType, IReviewManager> rateSDKDic = new Dictionary<ReviewSDKType, IReviewManager>();
    private Dictionary<ShareSDKType, IShareManager> shareSDKDic = new Dictionary<ShareSDKType, IShareManager>();

    private Dictionary<BannerAdsSDKType, IBannerAdsManager> bannerAdsSDKDic = new Dictionary<BannerAdsSDKType, IBannerAdsManager>();
    private Dictionary<InterAdsSDKType, IInterAdsManager> interAdsSDKDic = new Dictionary<InterAdsSDKType, IInterAdsManager>();
    private Dictionary<VideoAdsSDKType, IVideoAdsManager> videoAdsSDKDic = new Dictionary<VideoAdsSDKType, IVideoAdsManager>();

    private Dictionary<AnalysticSDKType, IAnalysticManager> analysticSDKDic = new Dictionary<AnalysticSDKType, IAnalysticManager>();
    private Dictionary<FeedbackSDKType, IFeedbackManager> feedbackSDKDic = new Dictionary<FeedbackSDKType, IFeedbackManager>();
    private Dictionary<GameCenterSDKType, IGameCenterManager> gameCenterSDKDic = new Dictionary<GameCenterSDKType, IGameCenterManager>();

    /// <summary>
    /// Filled from the config. GetItemInfo indexes it by the integer value of the ItemName enum, so
    /// the list order must follow the enum order.
    /// </summary>
    private List<ItemUnit> itemsDataList = new List<ItemUnit>();

    /// <summary>
    /// The first instance marks its GameObject persistent, initialises, schedules DelayInitial and
    /// stores itself in _Instance. A later instance, such as one in a scene loaded afterwards,
    /// skips all of that and destroys its own GameObject when Instance does not refer to it.
    /// </summary>
    private void Awake()
    {
        if(!alreadyInitial)
        {
            DontDestroyOnLoad(gameObject);

            Initial();
            // Invoked by name, so renaming DelayInitial without changing this string stops the
            // remote parameters from ever being read.
            Invoke("DelayInitial", 3f);

            alreadyInitial = true;
            _Instance = this;
        }
        if(Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        
    }

    //1、读取配置
    //2、初始化通用脚本
    //3、按照配置初始化容器
    private void Initial()
    {
        //read data
        SDKConfigData configData = SDKConfigReader.ReadConfigData();
        // With no config nothing is created: itemsDataList stays empty and every SDK dictionary
        // stays empty, so the public SDK calls return false or report failure.
        if(configData == null)
        {
            return;
        }
        // Used by GetItemInfo; the same list is also handed to each IAP SDK when it is
        // initialised.
        itemsDataList = configData.itemsDataList;
        
        //init common scripts
        InitCommonScripts();
        
        //init unique sdk
        InitSDKByConfig(configData);
    }

    //1、初始化额外配置
    private void DelayInitial()
    {
        InitAdditionData();
    }
    
    #region 初始化

    /// <summary>
    /// Each helper gets its own new GameObject, named after its type and kept across scene loads.
    /// </summary>
    private void InitCommonScripts()
    {
        AddScriptsToScene<UFThreadLoom>(true);
        AddScriptsToScene<DGParamManager>(true);
        AddScriptsToScene<SDKService>(true);

        // Registration starts as soon as SDKService exists. On success it chains a guest login
        // whose result is ignored; a failed registration ends with no further action.
        Singleton<SDKService>.Instance.startRegister((success, msg) =>
        {
            if(success == true)
            {
                Singleton<SDKService>.Instance.loginWithGuest((s, m) =>
                {

                });
            }
        });
    }

    /// <summary>
    /// Creates a fresh GameObject on every call and does not look for an existing component of type
    /// T.
    /// </summary>
    private void AddScriptsToScene<T>(bool dontDestroy)
    {
        GameObject instance = new GameObject(typeof(T).ToString());
        instance.AddComponent(typeof(T));
        if(dontDestroy)
        {
            DontDestroyOnLoad(instance);
        }
    }

    /// <summary>
    /// Rebuilds additionData from scratch, passing 1, 1 and 3 as the defaults. verifyMode and
    /// showBanner are true only when their parameter reads 1; for example, a ShowBanner parameter
    /// of 0 makes showBanner false, and ShowBanner then always returns false.
    /// </summary>
    private void InitAdditionData()
    {
        additionData = new SDKAdditionData();

        additionData.verifyMode = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.VerifyMode, 1) == 1;
        additionData.showBanner = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.ShowBanner, 1) == 1;
        additionData.interCount = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.InterCount, 3);
        
        // Every enum member gets a weight, fetched with the member's name as a string key and
        // defaulting to 1. Without remote values, each ready SDK is therefore equally likely to be
        // picked. A weight of 0 leaves that SDK out of the draw.
        foreach(InterAdsSDKType iat in Enum.GetValues(typeof(InterAdsSDKType)))
        {
            int adsChance = Singleton<DGParamManager>.Instance.GetParam_Int(iat.ToString(), 1); //默认为1 不为0
            additionData.interChance.Add(iat, adsChance);
        }
        
        foreach(VideoAdsSDKType vat in Enum.GetValues(typeof(VideoAdsSDKType)))
        {
            int adsChance = Singleton<DGParamManager>.Instance.GetParam_Int(vat.ToString(), 1); //默认为1 不为0
            additionData.videoChance.Add(vat, adsChance);
        }
        
    }

    /// <summary>
    /// Runs one pattern for nine categories: turn the enum name into a class name, create the
    /// object through SDKFactory, call Initial with its sdkInfo and store it. A null instance skips
    /// that SDK quietly. Dictionary.Add would throw if one category listed the same type twice.
    /// </summary>
    private void InitSDKByConfig(SDKConfigData configData)
    {
        if (configData == null)
        {
            return;
        }

        //IAP
        if (configData.GetSelectedIap() != null)
        {
            foreach (KeyValuePair<IAPSDKType, SDKUnitState> pair in configData.GetSelectedIap())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IPurchasingManager instance = SDKFactory.CreateUnityInstance<IPurchasingManager>(className, true);
                if (instance != null)
                {
                    // IAP is the only category whose Initial also receives the item list.
                    instance.Initial(pair.Value.sdkInfo, configData.itemsDataList);
                    iapSDKDic.Add(pair.Key, instance);
                }
            }
        }

        //Rate
        if (configData.GetSelectRate() != null)
        {
            foreach (KeyValuePair<ReviewSDKType, SDKUnitState> pair in configData.GetSelectRate())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IReviewManager instance = SDKFactory.CreateUnityInstance<IReviewManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    rateSDKDic.Add(pair.Key, instance);
                }
            }
        }
        
        //Share
        if (configData.GetSelectShare() != null)
        {
            foreach (KeyValuePair<ShareSDKType, SDKUnitState> pair in configData.GetSelectShare())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IShareManager instance = SDKFactory.CreateUnityInstance<IShareManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    shareSDKDic.Add(pair.Key, instance);
                }
            }
        }

        //BannerAds
        if (configData.GetSelectedBannerAds() != null)
        {
            foreach (KeyValuePair<BannerAdsSDKType, SDKUnitState> pair in configData.GetSelectedBannerAds())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IBannerAdsManager instance = SDKFactory.CreateUnityInstance<IBannerAdsManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    // Only the three ad categories register listeners. Their events reach
                    // BannerEventHandler, InterEventHandler and VideoEventHandler below, and from
                    // there the public action fields.
                    instance.AddListener(BannerEventHandler);
                    bannerAdsSDKDic.Add(pair.Key, instance);
                }
            }
        }
        
        //Inerstitial Ads
        if (configData.GetSelectedInterAds() != null)
        {
            foreach (KeyValuePair<InterAdsSDKType, SDKUnitState> pair in configData.GetSelectedInterAds())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IInterAdsManager instance = SDKFactory.CreateUnityInstance<IInterAdsManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    // Routes this SDK's events through InterEventHandler and on to onInterEvent.
                    instance.AddListener(InterEventHandler);
                    interAdsSDKDic.Add(pair.Key, instance);
                }
            }
        }

        //Video Ads
        if (configData.GetSelectedVideoAds() != null)
        {
            foreach (KeyValuePair<VideoAdsSDKType, SDKUnitState> pair in configData.GetSelectedVideoAds())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IVideoAdsManager instance = SDKFactory.CreateUnityInstance<IVideoAdsManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    // Routes this SDK's events through VideoEventHandler and on to onVideoEvent.
                    instance.AddListener(VideoEventHandler);
                    videoAdsSDKDic.Add(pair.Key, instance);
                }
            }
        }
        
        //Analystic
        if (configData.GetSelectedAnalystic() != null)
        {
            foreach (KeyValuePair<AnalysticSDKType, SDKUnitState> pair in configData.GetSelectedAnalystic())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IAnalysticManager instance = SDKFactory.CreateUnityInstance<IAnalysticManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    analysticSDKDic.Add(pair.Key, instance);
                }
            }
        }
        
        //Feedback
        if (configData.GetSelectedFeedback() != null)
        {
            foreach (KeyValuePair<FeedbackSDKType, SDKUnitState> pair in configData.GetSelectedFeedback())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IFeedbackManager instance = SDKFactory.CreateUnityInstance<IFeedbackManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    feedbackSDKDic.Add(pair.Key, instance);
                }
            }
        }
        
        //GameCenter
        if (configData.GetSelectedGameCenter() != null)
        {
            foreach (KeyValuePair<GameCenterSDKType, SDKUnitState> pair in configData.GetSelectedGameCenter())
            {
                string className = SDKFactory.GetSDKClassName(pair.Key.ToString());
                IGameCenterManager instance = SDKFactory.CreateUnityInstance<IGameCenterManager>(className, true);
                if (instance != null)
                {
                    instance.Initial(pair.Value.sdkInfo);
                    gameCenterSDKDic.Add(pair.Key, instance);
                }
            }
        }
    }
    
    #endregion
    
    #region 对外接口
    
    #region 闪电DG
    /// <summary>
    /// This region forwards straight to SDKService or DGParamManager, the helpers created in
    /// InitCommonScripts; no SDK dictionary is involved.
    /// </summary>
    public void GetServerTime(System.Action<bool, string> callback)
    {
        Singleton<SDKService>.Instance.getServerTime(callback);
    }
    
    public void uploadScore(string name,int headID,float score)
    {
        Singleton<SDKService>.Instance.uploadRankInfo(name,headID,score);
    }
    
    public void todayRankInfo(Action<bool, string> back)
    {
        Singleton<SDKService>.Instance.TodayRank(back);
    }
    
    public void totalRankInfo(Action<bool, string> back)
    {
        Singleton<SDKService>.Instance.TotalRank(back);
    }

    public string GetParam(DGParamsType pType, string defaultVal = "")
    {
        return Singleton<DGParamManager>.Instance.GetParam(pType,defaultVal);
    }
    
    /// <summary>
    /// Unlike InitAdditionData, which passes its own defaults, callers here get -1 when they supply
    /// none.
    /// </summary>
    public int GetParam_Int(DGParamsType pType, int defaultVal = -1)
    {
        return Singleton<DGParamManager>.Instance.GetParam_Int(pType,defaultVal);
    }
    #endregion
    
    #region IAP相关
    /// <summary>
    /// Calls back with false and an empty string in three cases: no IAP SDKs at all, the requested
    /// type not registered, or itemName outside the item list. Otherwise the item's itemID is
    /// passed on and the SDK's result is relayed.
    /// </summary>
    public void PurchaseItem(IAPSDKType sdkType, ItemName itemName, Action<bool, string> callback)
    {
        if(iapSDKDic == null || iapSDKDic.Count == 0)
        {
            callback(false, string.Empty);
            return;
        }

        IPurchasingManager item;
        if(iapSDKDic.TryGetValue(sdkType, out item))
        {
            ItemUnit iu = GetItemInfo(itemName);
            if(iu != null)
            {
                item.PurchaseItem(iu.itemID, (success, productId) =>
                {
                    // The caller's callback runs before AlreadyPurchase is set, so code inside it
                    // still reads false on a first successful purchase.
                    callback(success, productId);
                    if(success)
                    {
                        SDKAdditionData.AlreadyPurchase = true;
                    }
                });
            }
            else
            {
                callback(false, string.Empty);
            }
        }
        else
        {
            callback(false, string.Empty);
        }
    }

    /// <summary>
    /// Passes the callback straight through, so, unlike PurchaseItem, a successful restore does not
    /// set AlreadyPurchase.
    /// </summary>
    public void RestorePurchase(IAPSDKType sdkType, Action<bool, string> callback)
    {
        if(iapSDKDic == null || iapSDKDic.Count == 0)
        {
            callback(false, string.Empty);
            return;
        }

        IPurchasingManager item;
        if(iapSDKDic.TryGetValue(sdkType, out item))
        {
            item.RestorePurchase(callback);
        }
        else
        {
            callback(false, string.Empty);
        }
    }

    /// <summary>
    /// Uses the enum's integer value as a list index. With three items, values 0 to 2 return the
    /// result of Clone on that entry, while 3 or a negative value returns null.
    /// </summary>
    public ItemUnit GetItemInfo(ItemName itemName)
    {
        if((int)itemName < 0 || (int)itemName > itemsDataList.Count - 1)
        {
            return null;
        }

        ItemUnit iu = itemsDataList[(int)itemName].Clone();

        return iu;
    }
    #endregion

    #region Review相关
    /// <summary>
    /// Returns true once the request reaches a registered SDK, before the outcome is known; the
    /// outcome arrives later through callback. When it returns false the callback is never called.
    /// AlreadyReview is set only on success, and only after the callback returns.
    /// </summary>
    public bool Review(ReviewSDKType sdkType, Action<bool> callback)
    {
        if(rateSDKDic == null || rateSDKDic.Count == 0)
        {
            return false;
        }

        IReviewManager item;
        if(rateSDKDic.TryGetValue(sdkType, out item))
        {
            item.Review((success) =>
            {
                callback(success);
                if(success)
                {
                    SDKAdditionData.AlreadyReview = true;
                }
            });
            return true;
        }

        return false;
    }
    #endregion

    #region Share相关
    /// <summary>
    /// True means only that the request was handed on; the content type and callback go to the SDK
    /// unchanged. On a false return the callback is never called.
    /// </summary>
    public bool Share(ShareSDKType sdkType, ShareContentType contentType, Action<bool> callback)
    {
        if(shareSDKDic == null || shareSDKDic.Count == 0)
        {
            return false;
        }

        IShareManager item;
        if(shareSDKDic.TryGetValue(sdkType, out item))
        {
            item.Share(callback, contentType);
            return true;
        }

        return false;
    }
    #endregion

    #region VideoAds相关
    //播放视频前尝试获取缓存 只用缓存中的视频渠道进行概率计算 如只有一条缓存中的渠道则为100%
    public bool PlayVideo(Action<bool> callback)
    {
        // Builds a weight table from only the SDKs that report a video ready. Each gets its weight
        // from additionData.videoChance, or 0 when its type has no entry.
        if(videoAdsSDKDic == null || videoAdsSDKDic.Count == 0)
        {
            return false;
        }

        int totalChance = 0;
        Dictionary<IVideoAdsManager, int> ivDic = new Dictionary<IVideoAdsManager, int>();
        foreach(KeyValuePair<VideoAdsSDKType, IVideoAdsManager> vap in videoAdsSDKDic)
        {
            if(vap.Value.VideoIsAvaliable())
            {
                int videoChance = 0;
                if(additionData.videoChance.ContainsKey(vap.Key))
                {
                    videoChance = additionData.videoChance[vap.Key];
                }
                ivDic.Add(vap.Value, videoChance);
                totalChance += videoChance;
            }
        }
        // False when nothing is ready or every ready weight is 0. In that case the callback is
        // never called.
        if(ivDic.Count == 0 || totalChance <= 0)
        {
            return false;
        }

        IVideoAdsManager selectVideo = null;

        // Weighted draw: with int arguments, Random.Range excludes the upper bound, so number lies
        // in 1..totalChance. Example with weights A=2 and B=1, total 3: number 1 or 2 reaches ≤0
        // at A, while 3 leaves 1 after A and 0 at B. A is picked two times in three. A weight-0
        // entry can never take number from positive to ≤0, so it is never picked.
        int number = UnityEngine.Random.Range(1, totalChance + 1);
        foreach(KeyValuePair<IVideoAdsManager, int> pair in ivDic)
        {
            number -= pair.Value;
            if(number <= 0)
            {
                selectVideo = pair.Key;
                break;
            }
        }

        // With non-negative weights that sum to totalChance, the loop always reaches ≤0 at some
        // entry, so this is set whenever the earlier check passed.
        if(selectVideo != null)
        {
            selectVideo.PlayVideo(callback);
            return true;
        }

        return false;
    }
    #endregion

    #region InterAds相关
    //播放插屏前尝试获取缓存 只用缓存中的插屏渠道进行概率计算 如只有一条缓存中的渠道则为100%
    public bool PlayInter(Action<bool> callback)
    {
        // Works like PlayVideo, but uses InterIsAvaliable and additionData.interChance. The draw
        // and the false cases are the same.
        if(interAdsSDKDic == null || interAdsSDKDic.Count == 0)
        {
            return false;
        }

        int totalChance = 0;
        Dictionary<IInterAdsManager, int> iiDic = new Dictionary<IInterAdsManager, int>();
        foreach(KeyValuePair<InterAdsSDKType, IInterAdsManager> iap in interAdsSDKDic)
        {
            if(iap.Value.InterIsAvaliable())
            {
                int interChance = 0;
                if(additionData.interChance.ContainsKey(iap.Key))
                {
                    interChance = additionData.interChance[iap.Key];
                }
                iiDic.Add(iap.Value, interChance);
                totalChance += interChance;
            }
        }
        if(iiDic.Count == 0 || totalChance <= 0)
        {
            return false;
        }

        IInterAdsManager selectInter = null;

        int number = UnityEngine.Random.Range(1, totalChance + 1);
        foreach(KeyValuePair<IInterAdsManager, int> pair in iiDic)
        {
            number -= pair.Value;
            if(number <= 0)
            {
                selectInter = pair.Key;
                break;
            }
        }

        if(selectInter != null)
        {
            selectInter.PlayInter(callback);
            return true;
        }

        return false;
    }
    #endregion

    #region BannerAds相关
    /// <summary>
    /// Three gates, in order: some banner SDK exists, the remote showBanner switch is on, and the
    /// requested SDK is registered and reports a banner available.
    /// </summary>
    public bool ShowBanner(BannerAdsSDKType sdkType)
    {
        if(bannerAdsSDKDic == null || bannerAdsSDKDic.Count == 0)
        {
            return false;
        }

        if(!additionData.showBanner) //从pdk后台取的showBanner值, 需要显示(1)显示Banner 不显示(0)不显示
        {
            return false;
        }

        IBannerAdsManager item;
        if(bannerAdsSDKDic.TryGetValue(sdkType, out item) && item.BannerIsAvaliable())
        {
            item.ShowBanner();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Not gated by showBanner or availability, so any registered SDK always receives the hide
    /// call.
    /// </summary>
    public void HideBanner(BannerAdsSDKType sdkType)
    {
        if(bannerAdsSDKDic == null || bannerAdsSDKDic.Count == 0)
        {
            return;
        }

        IBannerAdsManager item;
        if(bannerAdsSDKDic.TryGetValue(sdkType, out item))
        {
            item.HideBanner();
        }
    }

    #endregion

    #region GameCenter相关
    /// <summary>
    /// True only means a registered SDK received the call; no result comes back.
    /// </summary>
    public bool ShowLeaderBoard(GameCenterSDKType sdkType)
    {
        if(gameCenterSDKDic == null || gameCenterSDKDic.Count == 0)
        {
            return false;
        }

        IGameCenterManager item;
        if(gameCenterSDKDic.TryGetValue(sdkType, out item))
        {
            item.ShowLeaderBoard();
            return true;
        }

        return false;
    }

    /// <summary>
    /// The score is forwarded unchanged; true only means the SDK was registered.
    /// </summary>
    public bool SubmitScores(GameCenterSDKType sdkType, long scores)
    {
        if(gameCenterSDKDic == null || gameCenterSDKDic.Count == 0)
        {
            return false;
        }

        IGameCenterManager item;
        if(gameCenterSDKDic.TryGetValue(sdkType, out item))
        {
            item.SubmitScores(scores);
            return true;
        }

        return false;
    }
    #endregion

    #region Feedback相关
    /// <summary>
    /// True only means a registered feedback SDK was asked to show its screen.
    /// </summary>
    public bool ShowFeedback(FeedbackSDKType sdkType)
    {
        if(feedbackSDKDic == null || feedbackSDKDic.Count == 0)
        {
            return false;
        }

        IFeedbackManager item;
        if(feedbackSDKDic.TryGetValue(sdkType, out item))
        {
            item.ShowFeedback();
            return true;
        }

        return false;
    }
    #endregion

    #region Analystic相关
    //设置数据
    public bool Analystic_Payment(AnalysticSDKType sdkType, double cash, int currency, int channel)
    {
        // Every Analystic_ method here looks up the SDK by type, forwards its arguments unchanged
        // and returns true when the SDK is registered. The two Payment overloads and the two
        // EventCount overloads map to the matching overloads on IAnalysticManager.
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.Payment(cash, currency, channel);
            return true;
        }

        return false;
    }
    
    public bool Analystic_Payment(AnalysticSDKType sdkType, double cash, string productID, int amount, double price, int channel)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.Payment(cash, productID, amount, price, channel);
            return true;
        }

        return false;
    }

    public bool Analystic_BuyItem(AnalysticSDKType sdkType, string itemName, int number, double price)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.BuyItem(itemName, number, price);
            return true;
        }

        return false;
    }

    public bool Analystic_UseItem(AnalysticSDKType sdkType, string itemName, int number, double price)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.UseItem(itemName, number, price);
            return true;
        }

        return false;
    }

    public bool Analystic_BonusCount(AnalysticSDKType sdkType, int currency, int source)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.BonusCount(currency, source);
            return true;
        }

        return false;
    }

    public bool Analystic_PlayerLevel(AnalysticSDKType sdkType, int level)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.PlayerLevel(level);
            return true;
        }

        return false;
    }

    public bool Analystic_StartLevel(AnalysticSDKType sdkType, string levelName)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.StartLevel(levelName);
            return true;
        }

        return false;
    }

    public bool Analystic_FinishLevel(AnalysticSDKType sdkType, string levelName)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }
        
        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.FinishLevel(levelName);
            return true;
        }
        
        return false;
    }

    public bool Analystic_FailLevel(AnalysticSDKType sdkType, string levelName)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.FailLevel(levelName);
            return true;
        }

        return false;
    }

    public bool Analystic_OpenPage(AnalysticSDKType sdkType, string pageName)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.OpenPage(pageName);
            return true;
        }

        return false;
    }

    public bool Analystic_EventCount(AnalysticSDKType sdkType, string eventID)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.EventCount(eventID);
            return true;
        }

        return false;
    }

    public bool Analystic_EventCount(AnalysticSDKType sdkType, string eventID, string label)
    {
        if(analysticSDKDic == null || analysticSDKDic.Count == 0)
        {
            return false;
        }

        IAnalysticManager item;
        if(analysticSDKDic.TryGetValue(sdkType, out item))
        {
            item.EventCount(eventID, label);
            return true;
        }

        return false;
    }

    #endregion

    #region 其他
    /// <summary>
    /// Both flags are static on SDKAdditionData and are set by PurchaseItem and Review. They do not
    /// depend on the additionData instance.
    /// </summary>
    public bool AlreadyPurchase()
    {
        return SDKAdditionData.AlreadyPurchase;
    }
    
    public bool AlreadyReview()
    {
        return SDKAdditionData.AlreadyReview;
    }

    /// <summary>
    /// True if any registered video SDK has a video ready. Weights are ignored, so PlayVideo can
    /// still return false when every ready SDK has weight 0.
    /// </summary>
    public bool VideoIsAvaliable()
    {
        foreach(IVideoAdsManager va in videoAdsSDKDic.Values)
        {
            if(va.VideoIsAvaliable())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Ignores interChance, so PlayInter can still return false when every ready interstitial SDK
    /// has weight 0.
    /// </summary>
    public bool InterIsAvaliable()
    {
        foreach(IInterAdsManager ia in interAdsSDKDic.Values)
        {
            if(ia.InterIsAvaliable())
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Ignores the showBanner switch, so this can be true while ShowBanner returns false.
    /// </summary>
    public bool BannerIsAvaliable()
    {
        foreach(IBannerAdsManager ba in bannerAdsSDKDic.Values)
        {
            if(ba.BannerIsAvaliable())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if any registered banner SDK reports that it is showing.
    /// </summary>
    public bool BannerIsShowing()
    {
        foreach(IBannerAdsManager ba in bannerAdsSDKDic.Values)
        {
            if(ba.BannerIsShowing())
            {
                return true;
            }
        }

        return false;
    }
    #endregion
    #endregion
    
    #region BannerEventHandle
    /// <summary>
    /// Outside listeners hear the event first; then it is logged and dispatched to the per-event
    /// methods, which have empty bodies. Event types missing from the switch still reach
    /// onBannerEvent.
    /// </summary>
    private void BannerEventHandler(BannerEventType eventType, bool state)
    {
        if(onBannerEvent != null)
        {
            onBannerEvent(eventType, state);
        }

        Debug.Log(eventType + "  " + state);
        switch(eventType)
        {
            case BannerEventType.OnBannerLoaded:
                OnBannerLoaded(state);
            break;
            case BannerEventType.OnBannerShow:
                OnBannerShow();
            break;
            case BannerEventType.OnBannerHide:
                OnBannerHide();
            break;
        }
    }
    private void OnBannerLoaded(bool state)
    {
        
    }
    private void OnBannerShow()
    {
        
    }
    private void OnBannerHide()
    {
        
    }
    #endregion

    #region InterEventHandle
    /// <summary>
    /// Same order as BannerEventHandler: onInterEvent first, then a log line and the switch.
    /// </summary>
    private void InterEventHandler(InterEventType eventType, bool state)
    {
        if(onInterEvent != null)
        {
            onInterEvent(eventType, state);
        }

        Debug.Log(eventType + "  " + state);
        switch(eventType)
        {
            case InterEventType.OnInterLoaded:
                OnInterLoaded(state);
            break;
            case InterEventType.OnInterPlay:
                OnInterPlay();
            break;
            case InterEventType.OnInterClose:
                OnInterClose(state);
            break;
        }
    }

    private void OnInterLoaded(bool state)
    {

    }

    private void OnInterPlay()
    {

    }

    private void OnInterClose(bool state)
    {

    }
    #endregion

    #region VideoEventHandle
    /// <summary>
    /// Same order as the other handlers: onVideoEvent first, then a log line and the switch.
    /// </summary>
    private void VideoEventHandler(VideoEventType eventType, bool state)
    {
        if(onVideoEvent != null)
        {
            onVideoEvent(eventType, state);
        }

        Debug.Log(eventType + "  " + state);
        switch(eventType)
        {
            case VideoEventType.OnVideoLoaded:
                OnVideoLoaded(state);
            break;
            case VideoEventType.OnVideoPlay:
                OnVideoPlay();
            break;
            case VideoEventType.OnVideoClose:
                OnVideoClose(state);
            break;
        }
    }

    private void OnVideoLoaded(bool state)
    {

    }

    private void OnVideoPlay()
    {

    }

    private void OnVideoClose(bool state)
    {

    }
    #endregion
}
