using UnityEngine;

//おっさんと子分の共通部分
public class Character : MonoBehaviour {
	public UISprite sprite;
	public UISpriteAnimation spriteAnimation;

	public string baseName = "";
	public string fixedName = "";
	public float jumpPower = 900f;

	public int jumpCount = 0;
	protected string jumpSpriteFrameName;
	protected string rotateSpriteFrameName;

	//キャラ名からスプライト名を決める
	public void CharaSetting(){
		spriteAnimation.namePrefix = baseName + "_run";
		jumpSpriteFrameName = baseName + "_jump";
		rotateSpriteFrameName = baseName + "_rotate";
	}

	//ジャンプ
	protected void jump(){
		jumpCount++;
		rigidbody.velocity = Vector3.up * jumpPower;
		spriteAnimation.enabled = false;
		sprite.spriteName = jumpSpriteFrameName;
	}

	//着地
	protected void land(){
		jumpCount = 0;
		CharaSetting();
		spriteAnimation.enabled = true;
	}
}
