/*
 * Forwards analytics calls from Unity to a static Java plugin class on Android through JNI
 * wrappers, creating and disposing a fresh AndroidJavaClass on each call. The one piece of state
 * is a flag set by onInitSDK. onLogin and onEventPurchase return silently until that flag is set,
 * while getMetaData runs without checking it.
 */
using UnityEngine;

public class AppLogSDK : MonoBehaviour {
    private bool initFinish = false;
    private static AppLogSDK _instance;
    /// <summary>
    /// Returns the first AppLogSDK found in the scene, or creates a GameObject named "AppLogSDK" to
    /// hold one. Unity's bool conversion also treats a destroyed instance as missing, so a
    /// replacement is found or made.
    /// </summary>
    public static AppLogSDK Instance {
        get {
            if (!_instance) {
                _instance = FindObjectOfType(typeof (AppLogSDK)) as AppLogSDK;
                if (!_instance) {
                    _instance = new GameObject("AppLogSDK").AddComponent(typeof (AppLogSDK)) as AppLogSDK;
                }
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static AndroidJavaObject getApplicationContext () {
		// Only on Android is the current activity asked for its application context. On other
		// platforms the method returns null, and that null is what onInitSDK and getMetaData pass
		// to the plugin.
		if(Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jcUnity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jcUnity.GetStatic<AndroidJavaObject>("currentActivity")) {
					return activity.Call<AndroidJavaObject>("getApplicationContext");
				}
			}
		}
		return null;
	}

    public void onInitSDK(string channel, string appId) {
        initFinish = true;
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK")) {
			pluginClass.CallStatic("initSdk", getApplicationContext(), channel, appId);
		}
    }

    public void onLogin(string uid) {
        if (!initFinish) {
            return;
        }
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK")) {
			pluginClass.CallStatic("onEventLogin", uid);
		}
    }

    public void onEventPurchase(string currencyType,string currencyAmount,string currency,int iapId,string iapName,int count) {
        if (!initFinish) {
            return;
        }
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK")) {
			pluginClass.CallStatic("onEventPurchase", currencyType, currencyAmount, currency, iapId, iapName, count);
		}
    }

    public string getMetaData(string key) {
        string value = "";
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obririo.sdk.AppLogSDK.AppLogSDK")) {
			value = pluginClass.CallStatic<string>("getMetaData", getApplicationContext(), key);
		}
        return value;
    }
}
