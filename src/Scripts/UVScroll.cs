/*
 * Scrolls a UITexture's material sideways each frame in proportion to the stage speed, so the
 * background appears to move. Start caches the material and zeroes its offset, and GameStart
 * zeroes it again.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour {

	private Material mate;
	private GameObject parent;

	public float speed = 0f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		parent = this.transform.parent.gameObject;
		mate = GetComponent<UITexture>().material;
		mate.mainTextureOffset = new Vector2( 0f, 0f );
	}

	void GameStart(){
		//アトラク取れなかったら処理をしない
		if( mate != null ){
			mate.SetTextureOffset( "_MainTex", new Vector2( 0f, 0f ) );
		}
	}
	
	/// <summary>
	/// Updates the UV.
	/// </summary>
	void Update () {
		moveBacks ();
	}


	/// <summary>
	/// Moves the background.
	/// </summary>
	public void moveBacks(){
		// Once the x offset reaches 1, it restarts from 0 plus this frame's step. Example: speed
		// 0.001 with moveSpeed 300 at 60 fps adds 0.005 per frame.
		if ( mate.mainTextureOffset.x < 1f ) {
			mate.SetTextureOffset( "_MainTex", new Vector2( mate.mainTextureOffset.x + PlayController.moveSpeed * Time.deltaTime * speed, 0f ) );
		} else {
			mate.SetTextureOffset( "_MainTex", new Vector2( 0f + PlayController.moveSpeed * Time.deltaTime * speed, 0f ) );
		}
		
	}
}
