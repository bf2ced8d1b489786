/*
 * Opens a recommended-apps screen on Android by passing the current Unity activity to a static
 * Java show method; on other platforms show() does nothing.
 */
using UnityEngine;

public static class RecommendedAppsPlugin {
	
	const string gamefeat_iPhone_id = "YOUR_GAMEFEAT_IPHONE_ID";
	
	public static void show()
	{
		if (Application.platform != RuntimePlatform.Android) return;
		
		AndroidJavaClass GameFeatClass = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		GameFeatClass.CallStatic("show", context);
		
	}
}
