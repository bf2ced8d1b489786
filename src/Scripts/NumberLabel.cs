using UnityEngine;

//数字を表示するラベル
public class NumberLabel : MonoBehaviour {
	private void setNumber(int number){
		GetComponent<UILabel>().text = number.ToString();
	}
}
