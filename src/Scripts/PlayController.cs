using UnityEngine;
using System.Collections;

public class PlayController : MonoBehaviour {
	public static float moveSpeed = 0f;
	public static bool isBonusMode = false;

	//メインのゲーム部分のオブジェクトを纏めているもの
	public GameObject RootObject;
	public GameObject Henchmans;
	public GameObject[] Roofs;
	public GameObject FishLabel;
	public GameObject GigantButton;
	public GameObject BonusStage;

	public float startSpeed = 400f;
	public float roofInterval = 1.5f;
	public float henchmanInterval = 3f;
	public float screenLeftX = -600f;
	public float gigantTime = 5f;
	public int starPoint = 100;

	private float distance;
	private float roofTimer;
	private float henchmanTimer;

	private void GameStart(){
		Score.Init();
		GameMaster.status = GameMaster.GAME_STATUS.PLAY;
		moveSpeed = startSpeed;
		isBonusMode = false;
		distance = 0;
		roofTimer = roofInterval;
		henchmanTimer = 0;
		FishLabel.SendMessage("setNumber", 0);
		GigantButton.SetActiveRecursively(false);
		BonusStage.SetActiveRecursively(false);
	}

	private void Update(){
		if( !GameMaster.IsPlay() ){
			return;
		}
		distance += moveSpeed * Time.deltaTime;
		Score.distance = (int)distance;
		if( isBonusMode ){
			return;
		}

		//屋根を出す
		roofTimer += Time.deltaTime;
		if( roofTimer >= roofInterval ){
			roofTimer = 0;
			GameObject template = Roofs[Random.Range(0, Roofs.Length)];
			GameObject roof = (GameObject)Instantiate(template);
			roof.transform.parent = template.transform.parent;
			roof.SetActive(true);
			roof.SendMessage("StartMove");
		}

		//子分を出す、画面外の子分を戻す
		henchmanTimer += Time.deltaTime;
		for( int i = 0; i < Henchmans.transform.childCount; i++ ){
			Henchman henchman = Henchmans.transform.GetChild(i).GetComponent<Henchman>();
			if( henchman.status == Henchman.HENCHMAN_STATUS.DEFAULT && henchmanTimer >= henchmanInterval ){
				henchmanTimer = 0;
				henchman.SendMessage("HenchmanStart");
			}
			else if( (henchman.status == Henchman.HENCHMAN_STATUS.MOVING || henchman.status == Henchman.HENCHMAN_STATUS.DEAD)
			        && henchman.transform.localPosition.x < screenLeftX ){
				henchman.SendMessage("HenchmanScreenOut");
			}
		}
	}

	private void AddScoreStar(){
		Score.star++;
	}

	private void FishCountUp(int count){
		FishLabel.SendMessage("setNumber", count);
	}

	//ジャイアントボタン表示
	private void GigantStandby(){
		GigantButton.SetActiveRecursively(true);
	}

	//ジャイアントボタン押下
	private void OnGigant(){
		GigantButton.SetActiveRecursively(false);
		BroadcastMessage("GigantStart");
		StartCoroutine(gigantTimer());
	}

	IEnumerator gigantTimer(){
		yield return new WaitForSeconds(gigantTime);
		BroadcastMessage("GigantEnd");
		FishLabel.SendMessage("setNumber", 0);
	}

	//ボーナスステージ
	private void BonusStandby(){
		BonusStage.SetActiveRecursively(true);
	}

	private void OnBonusStart(){
		isBonusMode = true;
		BroadcastMessage("BonusStart");
	}

	private void OnBonusEnd(){
		BroadcastMessage("BonusEnd");
		isBonusMode = false;
		BonusStage.SetActiveRecursively(false);
	}

	//転倒し終わったら結果へ
	private void OnTumbleFinish(){
		Score.total = Score.distance + Score.star * starPoint;
		RootObject.SendMessage("OnGameOver");
	}
}
