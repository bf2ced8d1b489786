// The host's part: loads the game's scene (as the Unity scene holds it) and plays it from commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Host.Load();
string line;
while ((line = Console.ReadLine()) != null) Host.Command(line);

public static class Host {
	static GameObject player;
	static HashSet<GameObject> met = new HashSet<GameObject>();

	//シーンを読み込んで最初のフレームを回す
	public static void Load() {
		met.Clear();
		Engine.LoadScene(Build);
		Engine.Frame(1f / 30);
	}

	static void Build() {
		Physics.gravity = new Vector3(0, -2000, 0);
		UIAtlas atlas = new UIAtlas();
		int[] unlockScore = { 1000, 3000, 6000, 10000, 15000 };

		GameObject root = Obj("Root", null);
		SceneController scene = root.AddComponent<SceneController>();
		scene.HowToLayer = Obj("HowToLayer", root);
		scene.HowToLayer.transform.localPosition = Vector3.forward * 5;
		scene.AskToReview = Obj("AskToReview", root);
		scene.AskToReview.AddComponent<AskToReview>();

		GameObject top = scene.Top = Obj("Top", root);
		TopController topController = top.AddComponent<TopController>();
		topController.hiScoreLabel = Number("HiScoreLabel", top);
		GameObject select = topController.SelectPanel = Obj("SelectPanel", top);
		CharaSelect charaSelect = select.AddComponent<CharaSelect>();
		charaSelect.unlockScore = unlockScore;
		charaSelect.charaSprite = new BoxCollider[5];
		for (int i = 0; i < charaSelect.charaSprite.Length; i++) {
			charaSelect.charaSprite[i] = Obj("Chara" + i, select).AddComponent<BoxCollider>();
			charaSelect.charaSprite[i].enabled = false;
		}

		GameObject play = scene.Play = Obj("Play", root);
		PlayController playController = play.AddComponent<PlayController>();
		playController.RootObject = root;
		GameObject panel = Obj("PlayerPanel", play);
		panel.AddComponent<UIPanel>();
		player = Obj("Player", panel, -150, 0, "Player");
		Player p = Body<Player>(player, "eren", atlas);
		charaSelect.player = p;
		player.AddComponent<AudioSource>();
		AudioClip[] clips = new[] { "bgm", "get", "damage", "fish", "jump", "star" }.Select(n => new AudioClip { name = n }).ToArray();
		typeof(Player).GetField("audioClip", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p, clips);
		p.Play = play;
		p.PlayerPanel = panel;
		p.Henchmans = playController.Henchmans = Obj("Henchmans", play);
		p.Henchmans.AddComponent<Henchmans>();
		string[] names = { "armin", "mikasa", "jean", "sasha" };
		for (int i = 0; i < names.Length; i++) {
			Henchman h = Body<Henchman>(Obj("Henchman" + i, p.Henchmans, 700, 0, "Henchman"), names[i], atlas);
			h.Player = player;
			h.jumpDelay = 0.1f * (i + 1);
			h.RunningPositionX = -230 - 70 * i;
		}
		GameObject mama = Obj("Mama", play, -450, 0);
		mama.AddComponent<UISpriteAnimation>().namePrefix = "mama_walk";
		mama.AddComponent<Mama>().runNamePrefix = "mama_run";
		GameObject background = Obj("Background", play);
		background.AddComponent<UITexture>().material = new Material();
		background.AddComponent<UVScroll>().speed = 0.0005f;
		Obj("Trans", play, -1, 0).AddComponent<Trans>();

		GameObject roof = Obj("Roof", play, 600, -200);
		roof.transform.localScale = new Vector3(500, 200, 1);
		roof.AddComponent<Roof>().Player = player;
		Item("Star", roof, -150, "ItemStar");
		Item("Fish", roof, -50, "ItemFish");
		Item("Cat", roof, 50, "ItemCat").AddComponent<ItemCat>();
		Item("Enemy", roof, 150, "Enemy").AddComponent<Enemy>();
		playController.Roofs = new[] { roof };

		playController.FishLabel = Number("FishLabel", play);
		p.GigantButton = playController.GigantButton = Label("GigantButton", play, "GIGANT!");
		p.GigantButton.tag = "UI";
		p.GigantPanel = Obj("GigantPanel", play);
		p.DamageEffect = Obj("DamageEffect", play);
		p.Plasters = Obj("Plasters", play);
		p.PlasterEffect = Obj("PlasterEffect", p.Plasters);
		playController.BonusStage = Obj("BonusStage", play, 0, 800, "BonusStage");
		playController.BonusStage.AddComponent<BoxCollider>();

		GameObject result = scene.Result = Obj("Result", root);
		ResultController resultController = result.AddComponent<ResultController>();
		resultController.RootObject = root;
		resultController.hiScoreLabel = Number("ResultHiScore", result);
		resultController.scoreDistanceLabel = Number("Distance", result);
		resultController.scoreStarLabel = Number("Stars", result);
		resultController.scoreTotalLabel = Number("Total", result);
		resultController.newRecord = Label("NewRecord", result, "NEW RECORD!");
		resultController.newCharacterDialog = Label("NewCharacterDialog", result, "NEW CHARACTER!");
		resultController.unlockScore = unlockScore;

		top.SetActive(false);
		play.SetActive(false);
		result.SetActive(false);
	}

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Body<T>(GameObject g, string baseName, UIAtlas atlas) where T : Character, new() {
		T c = g.AddComponent<T>();
		c.baseName = baseName;
		c.sprite = g.AddComponent<UISprite>();
		c.sprite.atlas = atlas;
		c.spriteAnimation = g.AddComponent<UISpriteAnimation>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<BoxCollider>();
		return c;
	}

	static GameObject Item(string name, GameObject roof, float x, string tag) {
		GameObject g = Obj(name, roof, x, 150, tag);
		g.AddComponent<UISprite>().spriteName = name.ToLower();
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g;
	}

	static GameObject Label(string name, GameObject parent, string text) {
		GameObject g = Obj(name, parent);
		g.AddComponent<UILabel>().text = text;
		return g;
	}

	static GameObject Number(string name, GameObject parent) {
		GameObject g = Label(name, parent, "");
		g.AddComponent<NumberLabel>();
		return g;
	}

	//一行のコマンドの後に一フレーム (wait は秒数分)
	public static void Command(string line) {
		Console.WriteLine("> " + line);
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try {
			switch (w.Length == 0 ? "" : w[0]) {
			case "click":
				met.Clear();
				GameObject target = Engine.objects.FirstOrDefault(g => g.name == w[1]);
				if (target == null) Console.WriteLine("no object " + w[1]);
				else target.SendMessage(w[2]);
				break;
			case "tap":
				Input.touch = true;
				break;
			case "touch":
				Touch(w[1]);
				break;
			case "land":
				foreach (Rigidbody body in Engine.Live<Rigidbody>().Where(b => b.useGravity)) {
					body.velocity = Vector3.zero;
					body.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "wait":
				frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 30);
				break;
			case "key":
				Input.key = Enum.Parse<KeyCode>(w[1]);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + e.Message);
		}
		for (int i = 0; i < frames; i++) Engine.Frame(1f / 30);
	}

	//プレイヤーがまだ触れていない一番近いものに触れる
	static void Touch(string tag) {
		Vector3 at = player.transform.position;
		GameObject other = Engine.objects
			.Where(g => g.activeInHierarchy && g.tag == tag && g != player && !met.Contains(g))
			.OrderBy(g => Math.Abs(g.transform.position.x - at.x) + Math.Abs(g.transform.position.y - at.y))
			.FirstOrDefault();
		if (other == null) {
			Console.WriteLine("nothing to touch: " + tag);
			return;
		}
		met.Add(other);
		player.SendMessage("OnTriggerEnter", other.collider, SendMessageOptions.DontRequireReceiver);
		other.SendMessage("OnTriggerEnter", player.collider, SendMessageOptions.DontRequireReceiver);
	}

	static void Show() {
		foreach (UILabel label in Engine.Live<UILabel>()) Console.WriteLine(label.gameObject.name + ": " + label.text);
		Player p = player.GetComponent<Player>();
		Console.WriteLine("player: jumps " + p.jumpCount + ", gigant " + p.gigantFlg + ", invincible " + p.invincibleFlg + ", bonus " + PlayController.isBonusMode + ", game over " + GameMaster.IsGameOver());
		List<Henchman> henchmen = Engine.Live<Henchman>();
		if (henchmen.Count > 0) Console.WriteLine("henchmen: " + string.Join(", ", henchmen.Select(h => h.baseName + " " + h.status)));
		Console.WriteLine("distance " + Score.distance + ", stars " + Score.star + ", total " + Score.total
			+ "; saved hi score " + DataManager.GetInstance().GetHiscore() + ", characters " + DataManager.GetInstance().GetCharacterCount());
	}
}
