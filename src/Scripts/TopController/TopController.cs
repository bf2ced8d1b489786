/*
 * Runs the title screen. Start and each ShowTop message log a Title screen hit to Google
 * Analytics. ShowTop also hides the character select panel, shows the saved high score and unloads
 * unused assets. OnCharaSelect and OffCharaSelect show and hide that panel.
 */
using UnityEngine;

public class TopController : MonoBehaviour {

	public GameObject hiScoreLabel;
	public GameObject SelectPanel;

	void Start () {

		// GA.
		GALevel level = new GALevel ();
		level.Level = "Title";
		GoogleAnalytics.instance.Add ( level );
		GoogleAnalytics.instance.Dispatch ();


	}

	private void ShowTop(){

		// GA.
		GALevel level = new GALevel ();
		level.Level = "Title";
		GoogleAnalytics.instance.Add ( level );
		GoogleAnalytics.instance.Dispatch ();

		SelectPanel.SetActiveRecursively(false);
		int highScore = DataManager.GetInstance().GetHiscore();
		hiScoreLabel.SendMessage ("setNumber", highScore);
		Resources.UnloadUnusedAssets();
	}
	
	private void OnCharaSelect(){
		SelectPanel.SetActiveRecursively(true);
	}

	private void OffCharaSelect(){
		SelectPanel.SetActiveRecursively(false);
	}
}
