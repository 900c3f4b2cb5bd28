// Stands in for the Polymer (UPSDK) ad SDK: ads are ready once initialised and "play" at once through the SDK's callbacks.
using System;

namespace Polymer
{
    public class PolyBaseApi
    {
        public static bool inited;

        public static Action<string, string> UPBannerDidShowCallback;
        public static Action<bool> UPBannerDidHideCallback;
        public static Action<string, string> UPInterstitialDidShowCallback;
        public static Action<string, string> UPInterstitialDidCloseCallback;
        public static Action<string, string> UPRewardDidOpenCallback;
        public static Action<string, string> UPRewardDidGivenCallback;
        public static Action<string, string> UPRewardDidCloseCallback;
        public static Action<string, string> UPRewardDidAbandonCallback;

        private static string interstitialPlacement;
        private static Action<string, string> interstitialLoaded;
        private static Action<string, string> rewardLoaded;

        public static void initPolyAdSDK(int zone)
        {
            SdkLog.Call("Polymer", "initPolyAdSDK", zone);
            if (inited)
                return;
            inited = true;
            if (interstitialLoaded != null)
                interstitialLoaded(interstitialPlacement, string.Empty);
            if (rewardLoaded != null)
                rewardLoaded(string.Empty, string.Empty);
        }

        /// <summary>
        /// The fail callback here, like the one given to setRewardVideoLoadCallback, is kept
        /// nowhere and never called, so no load ever fails in this stub; the real SDK reports a
        /// failed load through it.
        /// </summary>
        public static void setIntersitialLoadCallback(string placement, Action<string, string> success, Action<string, string> fail)
        {
            SdkLog.Call("Polymer", "setIntersitialLoadCallback", placement);
            interstitialPlacement = placement;
            interstitialLoaded = success;
            if (inited && success != null)
                success(placement, string.Empty);
        }

        public static void setRewardVideoLoadCallback(Action<string, string> success, Action<string, string> fail)
        {
            SdkLog.Call("Polymer", "setRewardVideoLoadCallback");
            rewardLoaded = success;
            if (inited && success != null)
                success(string.Empty, string.Empty);
        }

        public static void showBannerAdAtTop(string placement)
        {
            SdkLog.Call("Polymer", "showBannerAdAtTop", placement);
            if (UPBannerDidShowCallback != null)
                UPBannerDidShowCallback(placement, string.Empty);
        }

        public static void hideBannerAdAtTop()
        {
            SdkLog.Call("Polymer", "hideBannerAdAtTop");
            if (UPBannerDidHideCallback != null)
                UPBannerDidHideCallback(true);
        }

        public static bool isInterstitialReady(string placement)
        {
            return inited;
        }

        public static void showInterstitialAd(string placement)
        {
            SdkLog.Call("Polymer", "showInterstitialAd", placement);
            if (UPInterstitialDidShowCallback != null)
                UPInterstitialDidShowCallback(placement, string.Empty);
            if (UPInterstitialDidCloseCallback != null)
                UPInterstitialDidCloseCallback(placement, string.Empty);
        }

        public static bool isRewardReady()
        {
            return inited;
        }

        /// <summary>
        /// All three callbacks run before this method returns and the reward is always given, so
        /// this stub never raises UPRewardDidAbandonCallback; the real SDK raises them as the ad
        /// plays and closes.
        /// </summary>
        public static void showRewardAd(string placement)
        {
            SdkLog.Call("Polymer", "showRewardAd", placement);
            if (UPRewardDidOpenCallback != null)
                UPRewardDidOpenCallback(placement, string.Empty);
            if (UPRewardDidGivenCallback != null)
                UPRewardDidGivenCallback(placement, string.Empty);
            if (UPRewardDidCloseCallback != null)
                UPRewardDidCloseCallback(placement, string.Empty);
        }
    }

    public class UPSDK : PolyBaseApi
    {
    }
}
