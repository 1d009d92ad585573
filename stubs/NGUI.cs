// Stand-in for the NGUI widget kit: the widget members the game's scripts use. Nothing is drawn;
// fill amounts and slider values stay within 0..1, as NGUI keeps them.
using UnityEngine;

public class UISprite : MonoBehaviour {
	float fill = 1;
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UISlider : MonoBehaviour {
	float current = 1;
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIButton : MonoBehaviour {
}
