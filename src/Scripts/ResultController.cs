/*
 * Builds the result screen each time it is enabled. It logs a Result screen hit to Google
 * Analytics, fills the labels from the static Score values and sends the total to the ranking
 * plugin. It then saves a new high score, may unlock characters, and requests an interstitial ad.
 * OnTop and OnRetry return control to the root object by message.
 */
using UnityEngine;

public class ResultController : MonoBehaviour {
	//メインのゲーム部分のオブジェクトを纏めているもの
	public GameObject RootObject;

	public GameObject hiScoreLabel;
	public GameObject scoreDistanceLabel;
	public GameObject scoreStarLabel;
	public GameObject scoreTotalLabel;
	public GameObject newRecord;
	public GameObject newCharacterDialog;
	public int[] unlockScore;
	
	private int getCharaCount;

	// Use this for initialization
	void OnEnable () {
		init ();
		showResult ();
		aidAd ();
	}	
	
	private void init(){
		closeDialog ();
	}
	
	//表示する
	private void showResult(){

		// GA.
		GALevel level = new GALevel ();
		level.Level = "Result";
		GoogleAnalytics.instance.Add ( level );
		GoogleAnalytics.instance.Dispatch ();

		int hiScore = DataManager.GetInstance().GetHiscore();
		
		hiScoreLabel.SendMessage ("setNumber", hiScore);
		scoreDistanceLabel.SendMessage ("setNumber", Score.distance );
		scoreStarLabel.SendMessage ("setNumber", Score.star );
		scoreTotalLabel.SendMessage ("setNumber", Score.total );

		RankingPlugin.sendScore(Score.total);
		
		// The saved high score is read before saving, so a total equal to the old high score is
		// not shown as a new record.
		if( hiScore < Score.total ){
			newRecord.SetActiveRecursively (true);
			DataManager.GetInstance().SetHiscore (Score.total);
		}
		else{
			newRecord.SetActiveRecursively (false);
		}
		
		getCharaCount = DataManager.GetInstance().GetCharacterCount();
		// The unlock check is skipped once the stored count already equals the number of
		// thresholds.
		if( getCharaCount < unlockScore.GetLength(0) ){
			unlockChara ( Score.total );
		}
		
	}
	
	private void OnTop(){
		Debug.Log("ResultController.OnTop");
		RootObject.SendMessage("startTop");
	}
	
	private void OnRetry(){
		Debug.Log("ResultController.OnRetry");
		RootObject.SendMessage("OnGameStart");
	}
	
	//インタースティシャルを表示する
	private void aidAd(){
		AidController.instance.OnDemand ();
	}
	
	private void closeDialog(){
		newCharacterDialog.SetActiveRecursively (false);
	}
	
	private void unlockChara(int score){
		int tmpLevel = 0;
		// Counts the thresholds at or below the score. Example: unlockScore {100, 300, 600} and
		// score 350 give level 2; if 1 was stored, the dialog shows and 2 is saved.
		foreach( int s in unlockScore ){
			if (s <= score) {
				tmpLevel++;
			}
		}
		
		if( tmpLevel > getCharaCount ){
			newCharacterDialog.SetActiveRecursively(true);
			DataManager.GetInstance().SetCharacterCount(tmpLevel);
		}
	}
}
