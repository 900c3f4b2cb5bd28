/*
 * Opens an Android rating prompt by calling a static Java method with the current Unity activity,
 * and reports the result to a single stored callback.
 */
using DG;
using UnityEngine;

public class DGReviewSDKManager : MonoBehaviour, IReviewManager
{
    public event System.Action<bool> onRateEvent;

    public SDKUnitInfo sdkInfo { get; set; }

    public void Initial(SDKUnitInfo info)
    {
        sdkInfo = info;
    }

    public void Review(System.Action<bool> callback)
    {
        // Assigning rather than adding means each Review call replaces the previous callback.
        onRateEvent = callback;

        using AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        using AndroidJavaObject javaRateUs = new AndroidJavaObject("com.zalvinia.rateus.JavaRateus");
        javaRateUs.CallStatic("app_launched", currentActivity);
    }

    /// <summary>
    /// The string argument is ignored, so every finish is reported as true.
    /// </summary>
    public void OnRateFinished(string str)
    {
        if (onRateEvent != null)
        {
            onRateEvent(true);
        }
    }
}
