/*
 * When enabled, resets the player to the default character. Unless five or more characters are
 * stored, it recounts the unlocked characters from the saved high score and saves that count. It
 * then enables that many colliders, in charaSprite order.
 */
using UnityEngine;


public class CharaSelect : MonoBehaviour {

	public BoxCollider[] charaSprite;
	public int[] unlockScore;
	public Player player;

	private void OnEnable(){
		player.baseName = "eren";
		player.fixedName = "eren";

		int getCharaCount = DataManager.GetInstance().GetCharacterCount();
		int tmpCount = 0;
		if (getCharaCount < 5) {
			int tmpHiScore = DataManager.GetInstance().GetHiscore();
			foreach( int lockScore in unlockScore ){
				// Example: unlockScore {100, 300} with high score 300 gives 1, because a threshold
				// equal to the high score stops the count.
				if ( lockScore >= tmpHiScore ){
					break;
				}
				tmpCount++;
			}
			DataManager.GetInstance().SetCharacterCount(tmpCount);
		}
		else{
			tmpCount = getCharaCount;
		}
		
		foreach(BoxCollider chara in charaSprite){	
			if(tmpCount <= 0)
				break;
			
			chara.GetComponent<BoxCollider>().enabled = true;
			tmpCount--;
		}	
	}
	
}
