// Stand-in for NGUI: the widgets the scripts use, with nothing drawn. The atlas has no art: every sprite is one blank placeholder.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public UIAtlas atlas;
}

public class UIAtlas {
	public class Sprite {
		public Rect outer = new Rect { width = 100f, height = 100f };
	}

	public Sprite GetSprite(string name) { return new Sprite(); }
}

public class UISpriteAnimation : MonoBehaviour {
	public string namePrefix = "";
	public int framesPerSecond = 30;
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}

public class UICamera : MonoBehaviour {
	public static Camera currentCamera = new Camera();
}

public class UITexture : MonoBehaviour {
	public Material material;
}

public class UILabel : MonoBehaviour {
	public string text = "";
}
