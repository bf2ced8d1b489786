/*
 * Moves a roof left with the stage once StartMove sets onStage, and destroys it on GameStart,
 * BonusStart or BonusEnd, but only if it is moving. GameStart also deactivates it, so a roof that
 * never started stays in the scene but hidden.
 */
using UnityEngine;

public class Roof : MonoBehaviour {
	public GameObject Player;
	private bool onStage = false;
	
	private float roofTop;

	private void Awake(){
		roofTop =  this.gameObject.transform.localPosition.y + this.gameObject.transform.localScale.y / 3.5f;
	}

	
	// Update is called once per frame
	private void Update () {
		if( onStage ){
			this.transform.Translate(Vector3.left * PlayController.moveSpeed * Time.deltaTime);
		}
	}

	private void GameStart(){
		this.gameObject.active = false;
		DestroyRoof();
	}
	
	private void StartMove(){
		onStage = true;
	}
	
	private void DestroyRoof(){
		if( onStage ){
			Destroy(this.gameObject);
		} 
	}
	
	private void BonusStart(){
		DestroyRoof();
	}

	private void BonusEnd(){
		DestroyRoof();
	}
}
