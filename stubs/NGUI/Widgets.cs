// Stand-in for NGUI's widgets (UILabel, UITexture, UISprite), global namespace as NGUI has it:
// only the members the scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	/// <summary>
	/// A plain field here; in NGUI, setting text also marks the label for redraw.
	/// </summary>
	public string text = string.Empty;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;

	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UISprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}
