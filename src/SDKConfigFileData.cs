/*
 * Describes which SDKs a project enables, by category: IAP, rating, share, banner, interstitial
 * and video ads, analytics, feedback and game center. Each category keeps a list of types beside a
 * list of SDKUnitState, and the two lists are matched by index. The GetSelected methods walk each
 * pair and return only the entries whose state is selected, keyed by type. GetAllSDKState flattens
 * every state list into one. SDKUnitState carries a type string, an SDKUnitInfo and a selected
 * flag that notifies listeners only when the flag actually changes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Every list starts empty, so on a new instance each GetSelected method returns an empty
/// dictionary and GetAllSDKState returns an empty list.
/// </summary>
public class SDKConfigData {
    /// <summary>
    /// allIAP[i] and iapState[i] describe the same SDK, and every all/State pair below relies on
    /// the same index pairing, so add to and remove from both lists together.
    /// </summary>
    public List<IAPSDKType> allIAP = new List<IAPSDKType>();
    public List<SDKUnitState> iapState = new List<SDKUnitState>();

    public List<ReviewSDKType> allRate = new List<ReviewSDKType>();
    public List<SDKUnitState> rateState = new List<SDKUnitState>();

    public List<ShareSDKType> allShare = new List<ShareSDKType>();
    public List<SDKUnitState> shareState = new List<SDKUnitState>();

    public List<BannerAdsSDKType> allBannerAds = new List<BannerAdsSDKType>();
    public List<SDKUnitState> bannerAdsState = new List<SDKUnitState>();

    public List<InterAdsSDKType> allInterAds = new List<InterAdsSDKType>();
    public List<SDKUnitState> interAdsState = new List<SDKUnitState>();

    public List<VideoAdsSDKType> allVideoAds = new List<VideoAdsSDKType>();
    public List<SDKUnitState> videoAdsState = new List<SDKUnitState>();

    public List<AnalysticSDKType> allAnalystic = new List<AnalysticSDKType>();
    public List<SDKUnitState> analysticState = new List<SDKUnitState>();

    public List<FeedbackSDKType> allFeedback = new List<FeedbackSDKType>();
    public List<SDKUnitState> feedbackState = new List<SDKUnitState>();

    public List<GameCenterSDKType> allGameCenter = new List<GameCenterSDKType>();
    public List<SDKUnitState> gameCenterState = new List<SDKUnitState>();

    public List<ItemUnit> itemsDataList = new List<ItemUnit>();

    #region GetSelected
    /// <summary>
    /// Walks allIAP by index and reads iapState at the same index, so iapState must be at least as
    /// long as allIAP or an ArgumentOutOfRangeException is thrown. A type that is listed and
    /// selected twice throws ArgumentException from Dictionary.Add. Example: allIAP [A, B] with
    /// states [selected, not selected] gives {A: state 0}. The values are the list's own state
    /// objects, so changing them changes this config.
    /// </summary>
    public Dictionary<IAPSDKType, SDKUnitState> GetSelectedIap() {
        Dictionary<IAPSDKType, SDKUnitState> iaps = new Dictionary<IAPSDKType, SDKUnitState>();
        for (int i = 0; i < allIAP.Count; i++) {
            if (iapState[i].selected) {
                iaps.Add(allIAP[i], iapState[i]);
            }
        }
        return iaps;
    }

    /// <summary>
    /// Same index-paired filter as GetSelectedIap, applied to allRate and rateState, with the same
    /// length and duplicate rules.
    /// </summary>
    public Dictionary<ReviewSDKType, SDKUnitState> GetSelectRate() {
        Dictionary<ReviewSDKType, SDKUnitState> rates = new Dictionary<ReviewSDKType, SDKUnitState>();
        for (int i = 0; i < allRate.Count; i++) {
            if (rateState[i].selected) {
                rates.Add(allRate[i], rateState[i]);
            }
        }
        return rates;
    }

    public Dictionary<ShareSDKType, SDKUnitState> GetSelectShare() {
        Dictionary<ShareSDKType, SDKUnitState> shares = new Dictionary<ShareSDKType, SDKUnitState>();
        for (int i = 0; i < allShare.Count; i++) {
            if (shareState[i].selected) {
                shares.Add(allShare[i], shareState[i]);
            }
        }
        return shares;
    }

    /// <summary>
    /// The remaining GetSelected methods repeat this filter for their own category's type and state
    /// lists.
    /// </summary>
    public Dictionary<BannerAdsSDKType, SDKUnitState> GetSelectedBannerAds() {
        Dictionary<BannerAdsSDKType, SDKUnitState> bannerAds = new Dictionary<BannerAdsSDKType, SDKUnitState>();
        for (int i = 0; i < allBannerAds.Count; i++) {
            if (bannerAdsState[i].selected) {
                bannerAds.Add(allBannerAds[i], bannerAdsState[i]);
            }
        }
        return bannerAds;
    }

    public Dictionary<InterAdsSDKType, SDKUnitState> GetSelectedInterAds() {
        Dictionary<InterAdsSDKType, SDKUnitState> interAds = new Dictionary<InterAdsSDKType, SDKUnitState>();
        for (int i = 0; i < allInterAds.Count; i++) {
            if (interAdsState[i].selected) {
                interAds.Add(allInterAds[i], interAdsState[i]);
            }
        }
        return interAds;
    }

    public Dictionary<VideoAdsSDKType, SDKUnitState> GetSelectedVideoAds() {
        Dictionary<VideoAdsSDKType, SDKUnitState> videoAds = new Dictionary<VideoAdsSDKType, SDKUnitState>();
        for (int i = 0; i < allVideoAds.Count; i++) {
            if (videoAdsState[i].selected) {
                videoAds.Add(allVideoAds[i], videoAdsState[i]);
            }
        }
        return videoAds;
    }

    public Dictionary<AnalysticSDKType, SDKUnitState> GetSelectedAnalystic() {
        Dictionary<AnalysticSDKType, SDKUnitState> analystics = new Dictionary<AnalysticSDKType, SDKUnitState>();
        for (int i = 0; i < allAnalystic.Count; i++) {
            if (analysticState[i].selected) {
                analystics.Add(allAnalystic[i], analysticState[i]);
            }
        }
        return analystics;
    }

    public Dictionary<FeedbackSDKType, SDKUnitState> GetSelectedFeedback() {
        Dictionary<FeedbackSDKType, SDKUnitState> feedbacks = new Dictionary<FeedbackSDKType, SDKUnitState>();
        for (int i = 0; i < allFeedback.Count; i++) {
            if (feedbackState[i].selected) {
                feedbacks.Add(allFeedback[i], feedbackState[i]);
            }
        }
        return feedbacks;
    }

    public Dictionary<GameCenterSDKType, SDKUnitState> GetSelectedGameCenter() {
        Dictionary<GameCenterSDKType, SDKUnitState> gameCenters = new Dictionary<GameCenterSDKType, SDKUnitState>();
        for (int i = 0; i < allGameCenter.Count; i++) {
            if (gameCenterState[i].selected) {
                gameCenters.Add(allGameCenter[i], gameCenterState[i]);
            }
        }
        return gameCenters;
    }
    #endregion

    /// <summary>
    /// Concatenates the state lists in a fixed category order, IAP first and game center last. The
    /// list is new but holds the same SDKUnitState objects, so setting selected through it still
    /// fires their listeners. A position in the result does not record which category the state
    /// came from.
    /// </summary>
    public List<SDKUnitState> GetAllSDKState() {
        List<SDKUnitState> allStates = new List<SDKUnitState>();
        allStates.AddRange(iapState);
        allStates.AddRange(rateState);
        allStates.AddRange(shareState);
        allStates.AddRange(bannerAdsState);
        allStates.AddRange(interAdsState);
        allStates.AddRange(videoAdsState);
        allStates.AddRange(analysticState);
        allStates.AddRange(feedbackState);
        allStates.AddRange(gameCenterState);
        return allStates;
    }

}

/// <summary>
/// SDK开关状态
/// </summary>
public class SDKUnitState {
    /// <summary>
    /// Type name as text; it is passed as the first argument to every selection listener.
    /// </summary>
    public string sdkType;
    public SDKUnitInfo sdkInfo = new SDKUnitInfo();
    /// <summary>
    /// Backing field for selected; it starts false and only the setter changes it.
    /// </summary>
    private bool _selected;
    /// <summary>
    /// Multicast delegate that stays null until AddListener is called, and becomes null again once
    /// every listener is removed.
    /// </summary>
    private Action<string, bool> onSelectedChange;
    public SDKUnitState() {

    }
    public SDKUnitState(string sdkType) {
        this.sdkType = sdkType;
    }

    /// <summary>
    /// Adding the same callback twice makes it run twice per change; each RemoveListener call
    /// removes one occurrence.
    /// </summary>
    public void AddListener(Action<string, bool> callback) {
        onSelectedChange += callback;
    }

    public void RemoveListener(Action<string, bool> callback) {
        onSelectedChange -= callback;
    }

    public bool selected {
        set {
            // Setting the value it already has does nothing, so listeners fire only on a real
            // true/false transition.
            if (_selected != value) {
                _selected = value;
                // Needed because invoking a null delegate throws a NullReferenceException.
                if (onSelectedChange != null) {
                    onSelectedChange(sdkType, _selected);
                }
            }
        }
        get { return _selected; }
    }
}

/// <summary>
/// Per-SDK details; version starts as an empty string rather than null.
/// </summary>
public class SDKUnitInfo {
    public string version = string.Empty;
    public SDKUnitInfo() {

    }
}
