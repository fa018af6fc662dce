/// <summary>
/// Steps through Textures once Timer passes Framerate, showing each frame on MyRenderer's material
/// or, if that is null, on Sprite; after the last frame it wraps to zero and deactivates itself
/// unless Loop is set.
/// </summary>
[System.Serializable]
public class AnimateTextureScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.Renderer MyRenderer;
	public UITexture Sprite;
	public UnityEngine.Texture[] Textures;
	public int Frame;
	public float Framerate = 0.1f;
	public float Timer;
	public bool Loop = true;
	
	public virtual void Update()
	{
		Timer += UnityEngine.Time.deltaTime;
		if (Timer > Framerate)
		{
			// Leftover time is dropped, so a 0.15 step against Framerate 0.1 still waits a full
			// 0.1 for the next frame.
			Timer = 0;
			Frame++;
			if (Frame == Textures.Length)
			{
				Frame = 0;
				if (!Loop) gameObject.SetActive(false);
			}
			if (MyRenderer != null)
			{
				MyRenderer.material.mainTexture = Textures[Frame];
			}
			else
			{
				Sprite.mainTexture = Textures[Frame];
			}
		}
	}
}
