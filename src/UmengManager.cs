/*
 * Keeps this object alive across scene loads and forwards application pause, resume and quit to
 * the matching Umeng Analytics session calls.
 */
using UnityEngine;


public class UmengManager : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(transform.gameObject);
    }
	
	void OnApplicationPause (bool isPause) {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    private void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
