// Stand-in for the NGUI widgets: MonoBehaviours that hold what NGUI would draw; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour { public Color color; public string text; }
public class UISlider : MonoBehaviour { public float sliderValue; }
public class UISprite : MonoBehaviour { public float fillAmount; }
