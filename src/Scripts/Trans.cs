using UnityEngine;

public class Trans : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Drifts right at one hundredth of the scroll speed until world x reaches 1, then stops.
		if(this.transform.position.x < 1){
			this.transform.Translate(new Vector2(PlayController.moveSpeed * Time.deltaTime * 0.01f, 0) );
		}else{
			this.transform.Translate(new Vector2(0, 0 ) );
		}
	}
}
