// Stand-in for the NGUI plug-in's widgets: only the values the scripts set; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour {
    public float sliderValue;
}

public class UILabel : MonoBehaviour {
    public string text;
}

public class UISprite : MonoBehaviour {
    public string spriteName;
}
