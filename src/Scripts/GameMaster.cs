//ゲームの状態
public static class GameMaster {
	public enum GAME_STATUS{
		NONE,
		PLAY,
		GAMEOVER
	}

	public static GAME_STATUS status;

	public static bool IsPlay(){
		return status == GAME_STATUS.PLAY;
	}

	public static bool IsGameOver(){
		return status == GAME_STATUS.GAMEOVER;
	}

	public static void GameOver(){
		status = GAME_STATUS.GAMEOVER;
	}
}
