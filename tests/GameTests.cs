/*
 * Drives the whole game scene from xUnit through console-style commands ("click", "tap", "touch",
 * "wait", "land", "key") sent to Host. Each test then checks the scene graph, the static score and
 * game state, and the lines the game writes to the console. The constructor sends console output
 * into a per-instance writer and loads the title scene with a hi score of 0. Tests that need other
 * saved data call Load again, which clears earlier output. Counting output lines is how the tests
 * confirm audio, ads, analytics, scoring and dialog calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Henchman.HENCHMAN_STATUS;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test loads the example's scene and plays it with the example's commands
public class GameTests {
	/// <summary>
	/// Collects everything the game prints. Console.SetOut and the static game state are
	/// process-wide, so the assembly turns off parallel tests to keep one test's output and state
	/// out of another's.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		// xUnit builds a new instance for every test, so every test starts from a freshly loaded
		// title scene.
		Load(0);
	}

	void Load(int hiScore) {
		// Drops output from any earlier load, so a test that reloads counts its calls only once.
		// TitleShowsTheSavedHiScore expects exactly one review dialog even though the constructor
		// already loaded once.
		output.GetStringBuilder().Clear();
		// Saved data and the platform are set before Host.Load, so the title scene reads these
		// values. Tests that switch platform after loading, such as
		// ResultSavesTheRecordOffAndroid, affect only later play.
		DataManager.GetInstance().SetHiscore(hiScore);
		DataManager.GetInstance().SetCharacterCount(0);
		Application.platform = RuntimePlatform.Android;
		Host.Load();
	}

	static void Run(params string[] commands) {
		foreach (string command in commands) Host.Command(command);
	}

	static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
	static bool Active(string name) => Find(name).activeInHierarchy;
	static string Text(string name) => Find(name).GetComponent<UILabel>().text;
	static Player player => Find("Player").GetComponent<Player>();
	static Henchman Henchman(int i) => Find("Henchman" + i).GetComponent<Henchman>();
	/// <summary>
	/// Counts non-overlapping occurrences in the captured output. For example, splitting "a x b x"
	/// on "x" gives three pieces, so the result is 2.
	/// </summary>
	int Count(string text) => output.ToString().Split(text).Length - 1;

	// a henchman runs in, is touched and follows
	static Henchman Follow() {
		// Starting play, waiting 3 s, touching the henchman and waiting 2.5 s more is the timing
		// this method relies on to reach FOLLOWING.
		Run("click Root OnGameStart", "wait 3", "touch Henchman", "wait 2.5");
		Assert.Equal(FOLLOWING, Henchman(0).status);
		return Henchman(0);
	}

	[Fact]
	public void TitleShowsTheSavedHiScore() {
		Load(1200);
		Assert.Equal(1, Count("AskToReview.ShowDialog"));
		Assert.True(Count("NendAdIcon.Show") > 0 && Count("GoogleAnalytics.Add: Title") > 0);
		Assert.True(Active("Top"));
		Assert.False(Active("Play") || Active("Result") || Active("SelectPanel"));
		Assert.Equal("1200", Text("HiScoreLabel"));
	}

	[Fact]
	public void HowToMovesItsLayer() {
		Run("click Root OnHowTo");
		Assert.Equal(-5f, Find("HowToLayer").transform.localPosition.z);
		Run("click Root OffHowTo");
		Assert.Equal(5f, Find("HowToLayer").transform.localPosition.z);
	}

	// unlockScore 1000, 3000, 6000...: a hi score of 3500 unlocks two
	[Fact]
	public void CharaSelectUnlocksByTheHiScore() {
		Load(3500);
		DataManager.GetInstance().SetCharacterCount(0);
		player.baseName = "jean";
		Run("click Top OnCharaSelect");
		Assert.True(Active("SelectPanel"));
		// Opening the selection panel replaced "jean" with "eren".
		Assert.Equal("eren", player.baseName);
		Assert.Equal(2, DataManager.GetInstance().GetCharacterCount());
		// Only the first two character colliders are enabled, matching the count of 2 checked just
		// above.
		Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(0, 5).Select(i => Find("Chara" + i).GetComponent<BoxCollider>().enabled));
		Run("click Top OffCharaSelect");
		Assert.False(Active("SelectPanel"));
	}

	[Fact]
	public void GameStartResetsThePlay() {
		Score.star = 3;
		Run("click Root OnGameStart");
		Assert.Equal(1, Count("NendAdIcon.Hide"));
		Assert.True(Active("Play") && GameMaster.IsPlay());
		Assert.False(Active("Top") || Active("Result") || Active("GigantButton") || Active("BonusStage") || Active("Roof"));
		// The star count set before the start is expected back at 0.
		Assert.Equal(0, Score.star);
		Assert.Equal(DEFAULT, Henchman(0).status);
		Assert.Equal("eren_run", player.spriteAnimation.namePrefix);
	}

	[Fact]
	public void TheWorldMovesLeft() {
		Run("click Root OnGameStart", "wait 2");
		// Two seconds of play is expected to give a distance between 700 and 900.
		Assert.InRange(Score.distance, 700, 900);
		Assert.True(Find("Background").GetComponent<UITexture>().material.mainTextureOffset.x > 0);
		Assert.Equal(2, Engine.Live<Roof>().Count);
		Assert.True(Engine.Live<Roof>()[0].transform.localPosition.x < 0);
		Assert.InRange(Find("Trans").transform.position.x, 1f, 1.2f);
	}

	[Fact]
	public void TapJumpsTwiceUntilLanding() {
		Henchman follower = Follow();
		// The first tap lifts only the player. The follower's jump shows up only after the 0.2 s
		// wait below.
		Run("tap");
		Assert.Equal(1, player.jumpCount);
		Assert.True(player.rigidbody.velocity.y > 0);
		Assert.Equal(0, follower.jumpCount);
		// Three taps give two jumps, so the third tap is ignored in the air. Only two jump sounds
		// play.
		Run("tap", "tap", "wait 0.2");
		Assert.Equal(2, player.jumpCount);
		Assert.Equal(2, follower.jumpCount);
		Assert.Equal(2, Count("PlayOneShot: jump"));
		// Landing resets the count, so the next tap is a first jump again.
		Run("land", "tap");
		Assert.Equal(1, player.jumpCount);
	}

	[Fact]
	public void HenchmanFollowsWhenTouchedAndGoesBackOffScreen() {
		Follow();
		Assert.Equal(1, Count("PlayOneShot: get"));
		Run("wait 1");
		// The second henchman enters one second later and, two seconds after that, is back at
		// DEFAULT at x = 700, while the follower stays.
		Assert.Equal(MOVING, Henchman(1).status);
		Run("wait 3");
		Assert.Equal(DEFAULT, Henchman(1).status);
		Assert.Equal(700f, Henchman(1).transform.localPosition.x);
		Assert.Equal(FOLLOWING, Henchman(0).status);
	}

	[Fact]
	public void StarCountsAndGoes() {
		Run("click Root OnGameStart");
		// Single requires exactly one active star right after the start.
		GameObject star = Engine.objects.Single(g => g.tag == "ItemStar" && g.activeInHierarchy);
		Run("touch ItemStar");
		Assert.Equal("effect7", star.GetComponent<UISprite>().spriteName);
		Assert.Equal(1, Score.star);
		Run("wait 0.4");
		Assert.DoesNotContain(star, Engine.objects);
	}

	[Fact]
	public void EightFishMakeTheGigant() {
		Run("click Root OnGameStart", "wait 11");
		for (int i = 1; i <= 8; i++) {
			Assert.False(Active("GigantButton"));
			Run("touch ItemFish");
			Assert.Equal(i.ToString(), Text("FishLabel"));
		}
		Assert.True(Active("GigantButton"));
		// Each of the eight fish touches leaves one sprite showing "effect6".
		Assert.Equal(8, Engine.Live<UISprite>().Count(s => s.spriteName == "effect6"));
		// Touching an enemy while giant does not end the game.
		Run("click Play OnGigant", "touch Enemy");
		Assert.True(player.gigantFlg && Active("GigantPanel"));
		Assert.False(Active("GigantButton") || GameMaster.IsGameOver());
		Assert.Equal("mama_run", Find("Mama").GetComponent<UISpriteAnimation>().namePrefix);
		Run("wait 5");
		// The giant state lasts under five seconds. It ends with the player invincible and the
		// fish label back at "0".
		Assert.False(player.gigantFlg || Active("GigantPanel"));
		Assert.True(player.invincibleFlg);
		Assert.Equal("0", Text("FishLabel"));
	}

	[Fact]
	public void EnemyKnocksOverTheLastFollowerOnly() {
		// Two henchmen are recruited at different times. The enemy takes only the later one,
		// Henchman1.
		Run("click Root OnGameStart", "wait 4", "touch Henchman", "wait 3", "touch Henchman", "wait 2.5");
		Assert.Equal(FOLLOWING, Henchman(1).status);
		Run("touch Enemy");
		Assert.Equal(DEAD, Henchman(1).status);
		Assert.Equal(FOLLOWING, Henchman(0).status);
		Assert.True(player.invincibleFlg);
		// During invincibility a second enemy touch costs no follower and does not end the game.
		Run("touch Enemy");
		Assert.Equal(FOLLOWING, Henchman(0).status);
		Assert.False(GameMaster.IsGameOver());
	}

	[Fact]
	public void EnemyWithNoFollowerEndsTheGame() {
		Run("click Root OnGameStart", "touch Enemy");
		Assert.True(GameMaster.IsGameOver());
		Assert.False(Active("Result"));
		Run("wait 0.6");
		// Within 0.6 s of game over the player is turned to 270 degrees and the result panel
		// appears.
		Assert.Equal(270f, player.transform.rotation.eulerAngles.z);
		Assert.True(Active("Result"));
		Assert.Equal(1, Count("SceneController.OnGameOver"));
	}

	[Fact]
	public void EnemyHitsOnceAndNothingHitsAfterGameOver() {
		Follow();
		Run("touch Enemy", "wait 3");
		Assert.False(player.invincibleFlg);
		// Replaying the trigger with the collider of the enemy that already hit does nothing, so
		// each enemy hits only once.
		player.SendMessage("OnTriggerEnter", Engine.Live<Enemy>().Single(e => e.hit).collider);
		Assert.False(GameMaster.IsGameOver());
		Run("touch Enemy");
		Assert.True(GameMaster.IsGameOver());
		// After game over, a further enemy touch is not marked as a hit, which leaves 2 hit
		// enemies.
		Run("touch Enemy");
		Assert.Equal(2, Engine.Live<Enemy>().Count(e => e.hit));
	}

	[Fact]
	public void CatThrowsThePlayerIntoTheBonusStage() {
		Henchman follower = Follow();
		// The cat is touched one second after the jump; CatDoesNothingOnTheGroundOrWhileRising
		// shows that touches on the ground or while rising start nothing.
		Run("tap", "wait 1", "touch ItemCat");
		Assert.True(Active("BonusStage"));
		Assert.Equal("cat_throw", Engine.Live<ItemCat>().Single(c => c.hitFlg).GetComponent<UISprite>().spriteName);
		Run("wait 1.2");
		Assert.True(PlayController.isBonusMode);
		Assert.False(follower.gameObject.activeInHierarchy);
		Assert.Empty(Engine.Live<Roof>());
		Run("touch BonusStage");
		Assert.False(PlayController.isBonusMode || Active("BonusStage"));
		Assert.True(follower.gameObject.activeInHierarchy);
		// Leaving the bonus stage brings the follower back and puts the player at a height of 590
		// to 600.
		Assert.InRange(player.transform.localPosition.y, 590f, 600f);
	}

	[Fact]
	public void CatDoesNothingOnTheGroundOrWhileRising() {
		Run("click Root OnGameStart", "wait 1.6", "land", "touch ItemCat", "tap", "touch ItemCat", "wait 1.2");
		// Both cats register the hit even though neither starts the bonus stage.
		Assert.Equal(2, Engine.Live<ItemCat>().Count(c => c.hitFlg));
		Assert.False(Active("BonusStage") || PlayController.isBonusMode);
	}

	[Fact]
	public void ResultShowsSendsAndSavesTheScores() {
		Run("click Root OnGameStart", "touch ItemStar", "wait 3", "touch Enemy", "wait 0.6");
		// One star adds 100 to the distance in the total.
		int total = Score.distance + 100;
		Assert.Equal(total, Score.total);
		Assert.Equal(new[] { "0", Score.distance.ToString(), "1", total.ToString() }, new[] { "ResultHiScore", "Distance", "Stars", "Total" }.Select(Text));
		Assert.True(Active("NewRecord") && Active("NewCharacterDialog"));
		Assert.Equal(total, DataManager.GetInstance().GetHiscore());
		Assert.Equal(1, DataManager.GetInstance().GetCharacterCount());
		// The score is sent once with the total, and the result screen asks for the ad once.
		Assert.Equal(1, Count("sendScore(com.unity3d.player.UnityPlayer.currentActivity, YOUR_GAME_MODE_ID, " + total + ")"));
		Assert.Equal(1, Count("AidController.OnDemand"));
	}

	[Fact]
	public void ResultSavesTheRecordOffAndroid() {
		Application.platform = RuntimePlatform.IPhonePlayer;
		Run("click Root OnGameStart", "touch Enemy", "wait 0.6");
		// The record is saved even off Android.
		Assert.Equal(Score.total, DataManager.GetInstance().GetHiscore());
	}

	[Fact]
	public void NoRecordNorCharacterWhenNotBeaten() {
		Load(500);
		Run("click Root OnGameStart", "touch Enemy", "wait 0.6");
		Assert.True(Active("Result"));
		Assert.False(Active("NewRecord") || Active("NewCharacterDialog"));
		// A total below the saved 500 leaves the hi score and the character count unchanged.
		Assert.Equal(500, DataManager.GetInstance().GetHiscore());
		Assert.Equal(0, DataManager.GetInstance().GetCharacterCount());
	}

	[Fact]
	public void ResultButtonsRetryOrGoBackToTheTop() {
		Run("click Root OnGameStart", "touch Enemy", "wait 0.6", "click Result OnRetry");
		Assert.True(Active("Play") && GameMaster.IsPlay());
		Assert.False(Active("Result"));
		Run("touch Enemy", "wait 0.6", "click Result OnTop");
		Assert.True(Active("Top"));
		Assert.False(Active("Play") || Active("Result"));
		// Returning to the title refreshes the label with the saved hi score.
		Assert.Equal(DataManager.GetInstance().GetHiscore().ToString(), Text("HiScoreLabel"));
	}

	[Fact]
	public void TitleButtonsReachRankingAppsAndTweet() {
		Run("click Root OnRanking", "click Root OnRecommended", "click Root OnTweet");
		Assert.Equal(1, Count("ScoreBoardAppPlugin.showScoreBoard(com.unity3d.player.UnityPlayer.currentActivity, YOUR_GAME_MODE_ID)"));
		Assert.Equal(1, Count("GameFeatAppController.show(com.unity3d.player.UnityPlayer.currentActivity)"));
		Assert.Equal(1, Count("Application.OpenURL: https://twitter.com/intent/tweet?&text=%E3%81%8A"));
	}

	[Fact]
	public void BackAndHomeKeysAskTheExitDialog() {
		Run("key Escape", "key Home");
		// Escape and Home each raise the exit dialog once.
		Assert.Equal(2, Count("AidController.OnExit"));
	}
}
