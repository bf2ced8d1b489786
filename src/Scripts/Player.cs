/*
 * Handles the player character's taps and contacts during play. A tap that does not hit a
 * UI-tagged object jumps while jumpCount is below 2 and tells the sidekick group to jump. Trigger
 * contacts are routed by tag to stars, the fish meter, enemy damage and the bonus stage. An enemy
 * hit costs one following sidekick and starts a blinking invincible period; if no sidekick is
 * following, the game ends. Results go out as messages to PlayController, Play and Henchmans.
 * audioClip needs at least six entries, because indexes 1 to 5 are played.
 */
using UnityEngine;

using System.Collections;
public class Player : Character {
    public GameObject Play;
    public GameObject Henchmans;
    public GameObject PlayerPanel;
    public GameObject GigantPanel;
    public GameObject GigantButton;
	public GameObject DamageEffect;

	public float BlinkInterval = 0.1f;
	public int DamageBlinkCount = 20;
	public int GigantEndBlinkCount = 20;

	/// <summary>
	/// Fish needed to fill the meter. The pickup that reaches this number also sends GigantStandby,
	/// and later pickups are counted but not reported.
	/// </summary>
	public int FishMax = 8;

	private PlayController playController;
	public bool gigantFlg = false;
	public bool invincibleFlg = false;
	private UIPanel playerPanel;

	private Ray ray;
	private RaycastHit hit;
	private int fishCount = 0;

	public Vector3 adjustPosi;

	public GameObject Plasters;
	public GameObject PlasterEffect;
	/// <summary>
	/// Number of visibility toggles invincibleEffect runs. It is set just before each start, to
	/// DamageBlinkCount after a hit or GigantEndBlinkCount after giant mode. Example: 20 toggles at
	/// 0.1 s give about 2 s of invincibility.
	/// </summary>
	private int BlinkCount = 0;
	
	[SerializeField] private AudioClip[] audioClip;
	
	public void Awake() {
		playController = Play.GetComponent<PlayController>();
		gigantFlg = false;
		
		playerPanel = PlayerPanel.GetComponent<UIPanel>();
	}
	
	public void OnEnable() {
		// Forces the sprite visible, because a blink that stopped while the sprite was hidden
		// would otherwise leave the player invisible.
		if( !sprite.enabled ){
			Debug.Log("enabled : " + true);
			sprite.enabled = true;
		}	
	}
	
	// Update is called once per frame
	private void Update () {
		if( GameMaster.IsPlay() && Input.GetMouseButtonDown(0) ){
			ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition); 
			// The ray reaches 110 units from the UI camera. A hit on a UI-tagged object means a
			// button was pressed, so there is no jump. gigantFlg blocks the jump only when the ray
			// hits something.
			if (Physics.Raycast(ray, out hit, 110)){             //マウスを押した位置にRayを当てて
				if ( hit.transform.tag.Equals("UI") || gigantFlg ){
					return;
				}
			}
			// Allowing jumps while jumpCount is below 2 gives one extra jump in the air.
			if( jumpCount < 2 ){
				gameObject.audio.PlayOneShot(audioClip[4]);
				jump();
				Henchmans.SendMessage("BroadcastJump");
			}
			
		}
	}
	
	private void GameStart() {
		init();
		land();
		
	}

	private void init(){
		invincibleFlg = false;
		// Deactivating recursively and then calling SetActive(true) leaves Plasters itself active
		// while all of its children stay inactive.
		GigantPanel.SetActiveRecursively(false);
		DamageEffect.SetActiveRecursively(false);
		Plasters.SetActiveRecursively(false);
		Plasters.SetActive(true);
		PlasterEffect.SetActive(false);
		playerPanel.alpha = 1;
		gigantFlg = false;
		fishCount = 0;
	}
	
	public void OnCollisionEnter(Collision collision) {
		// Any solid collision counts as landing, whatever was hit.
		land();
	}
	
	void OnTriggerEnter(Collider collider) {
		
		onCollision ( collider.gameObject );
	}
	
	private void onCollision(GameObject collider){
		// After game over, every contact is ignored, including items.
		if (GameMaster.IsGameOver())
		{
			return;
		}
		if( collider.tag.Equals ("ItemCat") ){
			onItemCatCollisionEnter ( collider );
		}
		
		if( collider.tag.Equals ("ItemStar") ){
			UISprite itemSprite = (UISprite)collider.GetComponent("UISprite");
			itemSprite.spriteName = "effect7";
			// The item shows an effect sprite and is destroyed 0.35 s later, so the pickup effect
			// is visible briefly.
			Destroy(collider, 0.35f);
			
			playController.SendMessage ("AddScoreStar"); 
			gameObject.audio.PlayOneShot(audioClip[5]);
		}
		
		if( collider.tag.Equals ("ItemFish") ){
			UISprite itemSprite = (UISprite)collider.GetComponent("UISprite");
			itemSprite.spriteName = "effect6";
			Destroy (collider, 0.35f);
			fishCount++;
			
			// Example with FishMax 8: pickups 1 to 8 send FishCountUp with the new count, the
			// eighth also sends GigantStandby, and a ninth only plays the sound.
			if( fishCount <= FishMax ){
				playController.SendMessage ("FishCountUp", fishCount); 
				if( fishCount == FishMax ){
					playController.SendMessage ("GigantStandby");
				}
			};	
			gameObject.audio.PlayOneShot(audioClip[3]);
		}
		
		if( collider.tag.Equals ("Enemy") ){
			gameObject.audio.PlayOneShot(audioClip[2]);
			onEnemyCollisionEnter ( collider );
		}
		
		if( collider.tag.Equals ("BonusStage") ){
			playController.SendMessage ("OnBonusEnd");
		}
		
		
		
	}

	void onEnemyCollisionEnter(GameObject colliderObj){
		Enemy enemy = colliderObj.GetComponent<Enemy>();
		
		// enemy.hit makes each enemy count once, even if its trigger fires again.
		if( !enemy.hit ){
			enemy.hit = true;
			
			// The effect is placed at the midpoint between the enemy and the player, then shifted
			// one unit along -z by Vector3.back.
			Vector3 effectPosi = ( colliderObj.transform.position + this.gameObject.transform.position ) / 2;
			
			DamageEffect.SetActiveRecursively(true);
			DamageEffect.transform.position = effectPosi + Vector3.back;
			StartCoroutine (damageEffectVanish());
			// While invincible or in giant mode, the hit effect still shows but no damage is
			// taken.
			if(!(invincibleFlg || gigantFlg)){
				PlasterEffect.SetActive(true);
				int henchCount = getHenchmanCount();
				// With at least one sidekick following, the player survives: one sidekick tumbles
				// and the player blinks while invincible. With none, the game ends and the player
				// falls over.
				if( 0 < henchCount ){
					BlinkCount = DamageBlinkCount;
					StartCoroutine (invincibleEffect());
					Henchmans.SendMessage("BroadcastTumble");
				}
				else{
					GameMaster.GameOver();
					tumble();
				}
			}
		}
	}

	
	IEnumerator damageEffectVanish(){
		yield return new WaitForSeconds(0.2f);
		DamageEffect.SetActiveRecursively(false);
	}
	
	//成功したら無敵だよエフェクト
	IEnumerator invincibleEffect() {
		invincibleFlg = true;
		int count = 0;
		// Visibility flips every BlinkInterval seconds, and the sprite is forced visible at the
		// end whatever state the last flip left.
		while(count < BlinkCount){
			sprite.enabled = (sprite.enabled ? false : true);
			yield return new WaitForSeconds(BlinkInterval);
			count++;
		}
		
		sprite.enabled = true;
		invincibleFlg = false;
		PlasterEffect.SetActive(false);
		yield break;
	}
	
	//	当たった時に転倒するかどうか。
	private void tumble() {
		GigantButton.SetActiveRecursively (false);
		iTween.Stop(this.gameObject);
		// Scales the object to the jump frame's size in the atlas, then rotates it to 270 degrees
		// over 0.5 s; iTween calls OnTumbleComplete when the rotation ends.
		Rect r = sprite.atlas.GetSprite(jumpSpriteFrameName).outer;
		this.transform.localScale = new Vector3(r.width, r.height, 1.0f);
		spriteAnimation.enabled = false;
		this.transform.rotation = Quaternion.Euler(Vector3.zero);
		sprite.spriteName = jumpSpriteFrameName;
		
		iTween.RotateTo(this.gameObject, iTween.Hash(
			"z", 270, 
			"time", 0.5f,
			"easetype", iTween.EaseType.easeOutQuad,
			"oncomplete", "OnTumbleComplete"));
	}
	
	private void OnTumbleComplete(){
		Play.SendMessage("OnTumbleFinish");
	}
	
	//おっさんの当たり
	private void onItemCatCollisionEnter(GameObject hitObj){
		
		ItemCat itemCat = hitObj.GetComponent<ItemCat>();
		
		if( !itemCat.hitFlg ){
			itemCat.hitFlg = true;
			
			// Only a contact while airborne and moving down starts the bonus. A contact on the
			// ground or while rising still marks the item as hit, so it cannot trigger later.
			if( jumpCount != 0){
				//ジャンプ中にアタリ判定が発生するとボーナスステージに移行
				if(this.rigidbody.velocity.y < 0){
					// The no-argument iTween.Stop() stops every running iTween in the scene, and
					// invincibility covers the start of the throw.
					iTween.Stop();
					invincibleFlg = true;
					jumpCount = 2;	//ジャンプまでできないよう強制的にジャンプ数を2回使用
					playController.SendMessage ("BonusStandby");
					itemCat.SendMessage ("setThrowUpTexture");
					
					StartCoroutine(itweenJump());
				}
			}
		}
	}
	
	IEnumerator itweenJump()
	{
		// After a short wait, the player rises 700 local units over 1 s. Invincibility lasts only
		// for the first 0.1 s of that climb, and OnThrowUpComplete fires when the move ends.
		yield return new WaitForSeconds(0.025f);
		
		Vector3 now = this.gameObject.transform.localPosition;
		Vector3 moveto = new Vector3(now.x, now.y+700, now.z);	
		
		iTween.Stop();
		iTween.MoveTo( this.gameObject, 
		              iTween.Hash("islocal", true,
		            		"position", moveto, 
		            		"time", 1.0f, 
		            		"oncomplete", "OnThrowUpComplete" ));
		yield return new WaitForSeconds(0.1f);
		invincibleFlg = false;
		
	}
	
	//おっさん投げ終わり
	private void OnThrowUpComplete(){
		// Clears any velocity left when the tween ends, then tells PlayController to start the
		// bonus.
		this.rigidbody.velocity = Vector3.zero;
		playController.SendMessage ("OnBonusStart");
	}
	
	//子分の数を取得する
	private int getHenchmanCount(){
		int countIt = 0;
		int henchmanCount = Henchmans.transform.childCount;
		Henchman henchman = null;
		for( int i = 0; i < henchmanCount; i++){
			henchman = Henchmans.transform.GetChild(i).GetComponent<Henchman>();
			if( henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING ){
				countIt++;
			}
		}
		
		return countIt;
	}
	
	//ジャイアント
	private void GigantStart(){
		gigantFlg = true;
		GigantPanel.SetActiveRecursively (true);
		playerPanel.alpha = 0;
		
	}
	
	//ジャイアント終了
	private void GigantEnd(){
		GigantPanel.SetActiveRecursively (false);
		playerPanel.alpha = 1;
		fishCount = 0;
		
		// After giant mode, the player gets a blink period of invincibility. gigantFlg is cleared
		// at once, so only invincibleFlg protects the player during it.
		BlinkCount = GigantEndBlinkCount;
		StartCoroutine (invincibleEffect());

		
		gigantFlg = false;
	}
	
	private void BonusStart(){
		this.rigidbody.velocity = Vector3.zero;
	}
	
	private void BonusEnd(){
		Vector3 tmpVec = this.transform.localPosition;
		// After the bonus, the player is placed at local y = 600 with zero velocity, keeping x and
		// z.
		tmpVec.y = 600;
		this.gameObject.transform.localPosition = tmpVec;
		this.rigidbody.velocity = Vector3.zero;
	}

	public void GetSe(){
		// Henchman calls this when the player touches it, whether or not the sidekick is then
		// collected.
		gameObject.audio.PlayOneShot(audioClip[1]);

	}
}
