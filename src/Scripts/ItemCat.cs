using UnityEngine;

public class ItemCat : MonoBehaviour {
	public bool hitFlg = false;
	public string throwUpSpriteName = "cat_throw";

	//おっさんを投げ上げる絵
	private void setThrowUpTexture(){
		GetComponent<UISprite>().spriteName = throwUpSpriteName;
	}
}
