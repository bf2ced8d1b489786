/*
 * Tweet opens a tweet-compose page with a fixed message, URL-escaped into the page's text
 * parameter.
 */
using UnityEngine;

public class TweetScript : MonoBehaviour {

	public static void Tweet(){
		string url = @"https://twitter.com/intent/tweet?&text={0}";
		string tweet = string.Format(url, WWW.EscapeURL("おっさんがめっちゃ走る！爆笑ゲームアプリだよーw http://app.example/dl #おっさん珍道中 #おっさん"));
		Application.OpenURL(tweet);
	}
}
