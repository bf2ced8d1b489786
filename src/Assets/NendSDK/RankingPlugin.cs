/*
 * Connects the game to an Android scoreboard plugin through Unity's Java interop. Each call finds
 * the current Unity activity and passes it, together with the game-mode ID, to a static Java
 * method. On any platform other than Android, both calls return at once and do nothing.
 */
using UnityEngine;

public static class RankingPlugin {
	
	//ゲームはアンドロイド、iphone、共通のゲームモードを使うのでID一つで大丈夫です
	const string androidGameMode = "YOUR_GAME_MODE_ID";
	const string iPhoneGameMode = "YOUR_GAME_MODE_ID";
	
	public static void show()
	{
		if (Application.platform != RuntimePlatform.Android) return;
		
		AndroidJavaClass GameFeatClass = new AndroidJavaClass("com.gogame.gamefeatscoreboardplugin.ScoreBoardAppPlugin");
		AndroidJavaClass UnityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = UnityClass.GetStatic<AndroidJavaObject>("currentActivity");
		GameFeatClass.CallStatic("showScoreBoard", context, androidGameMode);
		
	}
	
	public static void sendScore (float score){
		if (Application.platform != RuntimePlatform.Android) return;
		AndroidJavaClass scoreBoardClass = new AndroidJavaClass("com.gogame.gamefeatscoreboardplugin.ScoreBoardAppPlugin");
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The plugin's sendScore method takes the score as text, so the float is formatted here
		// with float.ToString().
		string scoreString = score.ToString();
		scoreBoardClass.CallStatic("sendScore", context, androidGameMode, scoreString);
	}
	
}
