/*
 * Switches between the top, play and result screens by activating one root object and deactivating
 * the others, and shows or hides the ad icon to match. OnGameStart restarts the play objects and
 * broadcasts GameStart. OnGameOver shows the results while play stays active. startTop runs at
 * Start. Other handlers open the ranking, recommended apps, the help layer or a tweet page.
 */
using UnityEngine;

public class SceneController : MonoBehaviour {

	public enum SCENE_STATUS{
		TOP,
		PLAY,
		RESULT
	}
	
	public SCENE_STATUS status;

	public GameObject HowToLayer;
	public GameObject Play;
	public GameObject Result;
	public GameObject Top;
	public GameObject AskToReview;

	public string SelectCharactor;


	public void Awake(){

		
	}

	// Use this for initialization
	void Start () {
		Debug.Log("unique ID : " + SystemInfo.deviceUniqueIdentifier);

		Debug.Log("SceneController.Start");
		AskToReview.SendMessage("ShowDialog");
		startTop();
	}
	
	// Update is called once per frame
	public void Update () {
		// Nothing here runs in the editor. On Android, the ad controller's exit handler is called
		// on every frame that Home or Escape is held.
		if (Application.isEditor)
			return;
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Home) || Input.GetKey (KeyCode.Escape)) {
				AidController.instance.OnExit ();
			}

		}
	}
	
	private void OnGameStart(){
		// Play is turned off before it is turned back on, so its components get OnDisable and then
		// OnEnable even when Play was already active.
		Play.SetActiveRecursively(false);
		
		NendAdIcon.Instance.Hide();
		
		status = SCENE_STATUS.PLAY;
		Result.SetActiveRecursively(false);
		Top.SetActiveRecursively(false);
		
		Play.SetActiveRecursively(true);
		// BroadcastMessage reaches this object and its children, so every child component that
		// defines GameStart resets for the new run.
		this.BroadcastMessage("GameStart");
	}
	
	private void OnGameOver(){
		Debug.Log("SceneController.OnGameOver");
		NendAdIcon.Instance.Show();
		
		Top.SetActiveRecursively(false);
		Result.SetActiveRecursively(true);
	}
	
	private void OnRecommended(){
		Debug.Log("SceneController.OnRecommended");
		RecommendedAppsPlugin.show();
	}
	
	private void OnHowTo(){
		Debug.Log("SceneController.OnHowTo");
	
		// The help layer is shown or hidden by moving it to z = -5 or z = +5, not by activating
		// it.
		HowToLayer.transform.localPosition = Vector3.back * 5;
	}

	private void OffHowTo(){
		Debug.Log("SceneController.OffHowTo");
		HowToLayer.transform.localPosition = Vector3.forward * 5;
	}	

	
	private void OnRanking(){
		Debug.Log("SceneController.OnRanking");
		RankingPlugin.show();
	}
	
	private void OnTweet(){
		Debug.Log("Tweet");
		TweetScript.Tweet();
	}
	
	private void startTop(){
		Debug.Log("SceneController.startTop");
		NendAdIcon.Instance.Show();
		
		Play.SetActiveRecursively(false);
		Result.SetActiveRecursively(false);
		Top.SetActiveRecursively(true);
		
		Top.SendMessage("ShowTop");
	}
}
