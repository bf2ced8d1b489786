/*
 * Drives one sidekick the player can collect. It waits in DEFAULT, then scrolls left with the
 * stage once HenchmanStart sets MOVING. After the player touches it, it becomes FOLLOWING when it
 * passes RunningPositionX. The Henchmans parent broadcasts HenchmanJump and sends HenchmanTumble.
 * HenchmanStart and HenchmanScreenOut have no caller in this class and are reached by Unity
 * messages. Awake records the start position and scale, and returnDefault restores them. A tumble
 * switches the sidekick to DEAD, and after that Update only moves it left.
 */
using UnityEngine;
using System.Collections;

public class Henchman : Character {
    public GameObject Player;

	public float jumpDelay = 0f;

	public enum HENCHMAN_STATUS{
		DEFAULT,
		MOVING,
		FOLLOWING,
		DEAD
	}


	//デフォルト値
	[SerializeField]private Vector3 defaultPosition;
	[SerializeField]private Vector3 defaultSize;
	[SerializeField]private string defaultSpriteName;

	public HENCHMAN_STATUS status;

	/// <summary>
	/// Set when game over is seen while MOVING, so the follow check stops but the sidekick keeps
	/// scrolling; only returnDefault clears it.
	/// </summary>
	private bool disable;

	private Player player;

	/// <summary>
	/// Set when the player touches this sidekick; it stays MOVING until its x drops below
	/// RunningPositionX, then switches to FOLLOWING.
	/// </summary>
	private bool followFlg;
	/// <summary>
	/// Local x and z the sidekick snaps to when it joins the run; y is kept as it was at the moment
	/// of the switch.
	/// </summary>
	public float RunningPositionX = 0.0f;
	public float RunningPositionZ = 0.0f;


	//初期化
	public void Awake(){
		// Awake runs once, so the position and scale captured here stay the restore point for
		// every later returnDefault, even after re-enables.
		player = Player.GetComponent<Player>();

		defaultSize = this.transform.localScale;
		defaultPosition = transform.localPosition;
	}
	
	public void OnEnable(){
		CharaSetting();
		sprite.spriteName = "item_" + baseName;
		// Stored after the name is built so returnDefault can put back the waiting sprite after
		// the running animation or a tumble replaced it.
		defaultSpriteName = sprite.spriteName;
	}
	

	// Update is called once per frame
	void Update () {
		switch(status){
		case HENCHMAN_STATUS.MOVING:
			updateMove();
			break;
		case HENCHMAN_STATUS.DEAD:
			transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
			break;
		}
	}

	/// <summary>
	/// Hides the inherited land so that a landing is ignored while this component is disabled;
	/// OnCollisionEnter in this class calls this version.
	/// </summary>
	protected new void land(){
		if( enabled ){
			base.land();
		}
	}

	public void GameStart(){
		returnDefault();
	}

	private void HenchmanStart(){
		status = HENCHMAN_STATUS.MOVING;
	}

	private void updateMove(){
		transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
		
		if( disable ){
			return;
		}

		if (GameMaster.IsGameOver())
		{
			disable = true;
			return;
		}
		if (followFlg)
		{
			// Example: with RunningPositionX = -100, a touched sidekick moving left from x = 200
			// switches on the first frame its x is below -100.
			if (gameObject.transform.localPosition.x < RunningPositionX)
			{
				switchFollowing();
			}
		}
	}

	void OnTriggerEnter(Collider hit){
		if (hit.gameObject.tag.StartsWith("Player"))
		{
			player.GetSe();
			if (!player.invincibleFlg)
			{
				onTriggerEnterPlayer();
			}
		}
	}

	void onTriggerEnterPlayer()
	{
		spriteAnimation.enabled = true;
		followFlg = true;
	}

	void switchFollowing()
	{
		status = HENCHMAN_STATUS.FOLLOWING;
		// It stops being a trigger and starts using gravity so it can land and jump like the
		// player; returnDefault reverses both settings.
		transform.collider.isTrigger = false;
		transform.rigidbody.useGravity = true;
		this.transform.localPosition = new Vector3(RunningPositionX, this.transform.localPosition.y, RunningPositionZ);
	}

	//子分ジャンプ
	public void HenchmanJump(){
		if( (status == HENCHMAN_STATUS.FOLLOWING) && this.enabled ){
			// Each sidekick waits its own jumpDelay, so sidekicks with different delays jump one
			// after another behind the player.
			StartCoroutine(delayJump());
		}
	}

	IEnumerator delayJump()
	{		
		yield return new WaitForSeconds(jumpDelay);
		// Checked after the wait, because the player may have become invincible while the delay
		// ran.
		if (!player.invincibleFlg)
		{
			jump();
		}
	}


	//子分落下
	public void OnCollisionEnter(Collision collision){
		if( status == HENCHMAN_STATUS.FOLLOWING ){
			land();
		}
	}

	//転倒
	private void HenchmanTumble(){
		status = HENCHMAN_STATUS.DEAD;
		iTween.Stop(this.gameObject);
		this.transform.rotation = Quaternion.Euler(Vector3.zero);
		spriteAnimation.enabled = false;
		sprite.spriteName = rotateSpriteFrameName;
		
		// A small upward velocity makes the fallen sidekick pop up before gravity, which is
		// already on since FOLLOWING, pulls it down.
		this.rigidbody.velocity = new Vector3(0, 2, 0);
	}

	//画面外へ
	private void HenchmanScreenOut(){
		returnDefault();
	}

	//初期値に戻す
	private void returnDefault(){
		status = HENCHMAN_STATUS.DEFAULT;
		iTween.Stop (this.gameObject);
		this.rigidbody.useGravity = false;
		this.collider.isTrigger = true;
		this.rigidbody.velocity = Vector3.zero;
		this.transform.rotation = Quaternion.Euler(Vector3.zero);

		this.transform.localPosition = defaultPosition;
		this.transform.localScale = defaultSize;
		spriteAnimation.enabled = false;

		sprite.spriteName = defaultSpriteName;
		disable = false;
		followFlg = false;
	}
}
