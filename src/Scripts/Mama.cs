/*
 * Switches a sprite animation between its normal frames and a running set. Awake stores the prefix
 * and frame rate set in the scene, GigantStart swaps in runNamePrefix and runFramerate, and
 * GameStart or GigantEnd restores the stored values.
 */
using UnityEngine;

public class Mama : MonoBehaviour {

	public string runNamePrefix = "";
	public int runFramerate = 15;
	
	private UISpriteAnimation spriteAnimation;
	
	private string defaultNamePrefix;
	private int defaultFramerate;

	private void Awake(){
		spriteAnimation = this.gameObject.GetComponent <UISpriteAnimation>();
		defaultNamePrefix = spriteAnimation.namePrefix;
		defaultFramerate = spriteAnimation.framesPerSecond;

	}
	
	// Use this for initialization
	void GameStart () {
		spriteAnimation.namePrefix = defaultNamePrefix;
		spriteAnimation.framesPerSecond = defaultFramerate;
	}
	
	void GigantStart(){
		spriteAnimation.namePrefix = runNamePrefix;
		spriteAnimation.framesPerSecond = runFramerate;
	}
	
	void GigantEnd(){
		spriteAnimation.namePrefix = defaultNamePrefix;
		spriteAnimation.framesPerSecond = defaultFramerate;
	}
}
