// Stand-in for NGUI's TypewriterEffect: when it starts and after ResetToBeginning it takes
// mLabel.text as mFullText and shows it one character at a time at charsPerSecond, playing its
// AudioSource as characters appear. Finished once mCurrentOffset reaches the end, also when a
// caller has set it there; not before it has started.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public UILabel mLabel;

	public string mFullText = string.Empty;

	public int mCurrentOffset;

	public int charsPerSecond = 20;

	private float mChars;

	private bool mStarted;

	public bool Finished
	{
		get { return mStarted && mCurrentOffset >= mFullText.Length; }
	}

	public void ResetToBeginning()
	{
		mStarted = true;
		mFullText = mLabel.text;
		mCurrentOffset = 0;
		mChars = 0f;
		mLabel.text = string.Empty;
	}

	public virtual void Start()
	{
		if (!mStarted)
		{
			ResetToBeginning();
		}
	}

	public virtual void Update()
	{
		if (Finished)
		{
			return;
		}
		mChars += Time.deltaTime * charsPerSecond;
		if (mChars >= 1f)
		{
			mCurrentOffset = System.Math.Min(mFullText.Length, mCurrentOffset + (int)mChars);
			mChars -= (int)mChars;
			mLabel.text = mFullText.Substring(0, mCurrentOffset);
			audio?.Play();
		}
	}
}
