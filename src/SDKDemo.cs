/*
 * Shows how game code calls SDKBinding through its singleton. It reads a parameter, buys an item
 * and reads its details, asks for a review, checks and shows ads, shares, opens feedback and the
 * leaderboard, and sends analytics events. Awake subscribes to banner events and OnDestroy removes
 * the subscription. Results are stored in locals and left unused.
 */
using UnityEngine;

public class SDKDemo : MonoBehaviour
{
    public void DGParams()
    {
        // The last argument is the default forwarded to DGParamManager.
        int count = Singleton<SDKBinding>.Instance.GetParam_Int(DGParamsType.InterCount, 3);
    }

    public void PurchaseItem()
    {
        bool ap = Singleton<SDKBinding>.Instance.AlreadyPurchase();
        // Item details are read only after success. GetItemInfo returns null for an ItemName
        // outside the configured list, hence the null check.
        Singleton<SDKBinding>.Instance.PurchaseItem(IAPSDKType.DGIAP, ItemName.Item1, (success, productID) =>
        {
            if(success)
            {
                if(Singleton<SDKBinding>.Instance.GetItemInfo(ItemName.Item1) != null)
                {
                    string itemDisplayName = Singleton<SDKBinding>.Instance.GetItemInfo(ItemName.Item1).displayName;
                    int itemCurrencyNumer = Singleton<SDKBinding>.Instance.GetItemInfo(ItemName.Item1).currencyNumber;
                }
            }
            else
            {
                
            }
        });
    }

    public void Review()
    {
        bool alreadyReview = Singleton<SDKBinding>.Instance.AlreadyReview();
        if(!alreadyReview)
        {
            // Asked only while the flag is false. The flag turns true only after a successful
            // callback has run.
            Singleton<SDKBinding>.Instance.Review(ReviewSDKType.DGReview, (success) =>
            {
                if(success)
                {

                }
            });
        }
    }

    public void Ads()
    {
        bool bannerAvailable = Singleton<SDKBinding>.Instance.BannerIsAvaliable();
        bool interAvailable = Singleton<SDKBinding>.Instance.InterIsAvaliable();
        bool videoAvailable = Singleton<SDKBinding>.Instance.VideoIsAvaliable();

        // Can be false even with the SDK registered, when the remote switch is off or no banner is
        // ready.
        bool bannerShown = Singleton<SDKBinding>.Instance.ShowBanner(BannerAdsSDKType.AdmobBanner);
        Singleton<SDKBinding>.Instance.HideBanner(BannerAdsSDKType.AdmobBanner);
        
        // A false return means no video SDK was chosen and this callback will not run.
        bool videoShown = Singleton<SDKBinding>.Instance.PlayVideo((success) =>
        {
            if(success)
            {
                
            }
        });

        bool interShown = Singleton<SDKBinding>.Instance.PlayInter((success) =>
        {
            if(success)
            {

            }
        });
    }

    private void Awake()
    {
        // Paired with the -= in OnDestroy, so the binding's delegate stops pointing at this
        // component once it is destroyed.
        Singleton<SDKBinding>.Instance.onBannerEvent += BannerEventHandler;
    }

    private void OnDestroy()
    {
        Singleton<SDKBinding>.Instance.onBannerEvent -= BannerEventHandler;
    }

    private void BannerEventHandler(BannerEventType eventType, bool state)
    {
        if(eventType == BannerEventType.OnBannerShow)
        {

        }

        if(eventType == BannerEventType.OnBannerHide)
        {

        }
    }

    public void Share()
    {
        Singleton<SDKBinding>.Instance.Share(ShareSDKType.Share, ShareContentType.LocalImage, (success) =>
        {
            if(success)
            {

            }
        });
    }

    public void ShowFeedback()
    {
        Singleton<SDKBinding>.Instance.ShowFeedback(FeedbackSDKType.AliFeedback);
    }

    public void ShowLeaderBoard()
    {
        Singleton<SDKBinding>.Instance.ShowLeaderBoard(GameCenterSDKType.GameCenter);
    }

    public void Analystic()
    {
        int channelType = 0;
        // Example values; the cash, currency and channel arguments reach the analytics SDK
        // unchanged.
        Singleton<SDKBinding>.Instance.Analystic_Payment(AnalysticSDKType.Umeng, 0.99, 100, channelType);
        Singleton<SDKBinding>.Instance.Analystic_BuyItem(AnalysticSDKType.Umeng, "item name", 1, 0.99);
        Singleton<SDKBinding>.Instance.Analystic_UseItem(AnalysticSDKType.Umeng, "item name", 1, 0.99);
        Singleton<SDKBinding>.Instance.Analystic_StartLevel(AnalysticSDKType.Umeng, "level name");
        Singleton<SDKBinding>.Instance.Analystic_FinishLevel(AnalysticSDKType.Umeng, "level name");
        Singleton<SDKBinding>.Instance.Analystic_FailLevel(AnalysticSDKType.Umeng, "level name");
        Singleton<SDKBinding>.Instance.Analystic_OpenPage(AnalysticSDKType.Umeng, "page name");
        Singleton<SDKBinding>.Instance.Analystic_EventCount(AnalysticSDKType.Umeng, "event id");
        int level = 1;
        Singleton<SDKBinding>.Instance.Analystic_PlayerLevel(AnalysticSDKType.Umeng, level);
        int currency = 100;
        int source = 0;
        Singleton<SDKBinding>.Instance.Analystic_BonusCount(AnalysticSDKType.Umeng, currency, source);
    }
}
