using UnityEngine;

//保存するデータ
public class DataManager {
	private static DataManager instance;

	public static DataManager GetInstance(){
		if( instance == null ){
			instance = new DataManager();
		}
		return instance;
	}

	public int GetHiscore(){
		return PlayerPrefs.GetInt("hiscore", 0);
	}

	public void SetHiscore(int score){
		PlayerPrefs.SetInt("hiscore", score);
	}

	public int GetCharacterCount(){
		return PlayerPrefs.GetInt("characterCount", 0);
	}

	public void SetCharacterCount(int count){
		PlayerPrefs.SetInt("characterCount", count);
	}
}
