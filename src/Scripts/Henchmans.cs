/*
 * Passes events from the player to the sidekick children. Jump and damage messages go to every
 * child through BroadcastMessage, and jumps are skipped during bonus mode. A tumble goes to a
 * single following child. BonusStart and BonusEnd hide the first four children and then show them
 * again.
 */
using UnityEngine;

public class Henchmans : MonoBehaviour {

	//子分ジャンプ
	public void BroadcastJump(){
		if( ( this.transform.childCount > 0 ) && !PlayController.isBonusMode ){
			this.gameObject.BroadcastMessage("HenchmanJump");
		}
	}

	//子分ダメージ
	public void BroadcastDamege(){
	
		if( this.transform.childCount > 0 ){
			this.gameObject.BroadcastMessage("HenchmanDamege");
		}
	}

	//子分転倒
	public void BroadcastTumble(){
		if (this.transform.childCount > 0) {		
			int len = this.transform.childCount;
			// Walks the children from last to first and stops at the first FOLLOWING one, so each
			// hit knocks down one sidekick. Example: with children 1 and 2 following, child 2
			// tumbles.
			for (int i = len; i > 0; i--) {
				Transform child = this.transform.GetChild( i - 1 );
				
				Henchman henchman = child.GetComponent <Henchman>();
				if( henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING ){
					child.SendMessage ("HenchmanTumble");
					break;
				}
			}
		}
}
	//子分ダメージ終わり
	public void BroadcastDamegeAfter(){
		if( this.transform.childCount > 0 ){
			this.gameObject.BroadcastMessage("HenchmanDamegeAfter");
		}
	}
	
	void BonusStart(){
		// Handles only the first four children. Followers are hidden as they are, and the others
		// are reset to default first, so after BonusEnd the followers come back in their running
		// places.
		for( int i=0; i<4;  i++ ){
			GameObject childObj = this.gameObject.transform.GetChild( i ).gameObject;
			Henchman henchman = childObj.GetComponent <Henchman>();
			if( henchman.status == Henchman.HENCHMAN_STATUS.FOLLOWING ){
				childObj.active = false;
			}
			else{
				childObj.SendMessage("returnDefault");
				childObj.active = false;
			}
		}
	}

	void BonusEnd(){
		for( int i=0; i<4;  i++ ){
			GameObject childObj = this.gameObject.transform.GetChild( i ).gameObject;
			childObj.active = true;
		}	
	}
	
}
