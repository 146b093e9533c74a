using UnityEngine;

/// <summary>
/// Types out the text its UILabel holds when it is added, one character at a time in real time,
/// then removes itself. Skip shows the whole text at once.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	private UILabel mLabel;
	private string mText;
	private int mOffset = 0;
	private float mNextChar = 0f;

	public bool typing
	{
		get { return mText != null && mOffset < mText.Length; }
	}

	void Awake()
	{
		mLabel = GetComponent<UILabel>();
		mText = mLabel.text;
		mLabel.text = string.Empty;
		mLabel.enabled = true;
		mNextChar = Time.realtimeSinceStartup;
	}

	void Update()
	{
		while (typing && mNextChar <= Time.realtimeSinceStartup)
		{
			mOffset++;
			mNextChar += 1f / charsPerSecond;
		}
		mLabel.text = mText.Substring(0, mOffset);
		if (!typing)
			Destroy(this);
	}

	public void Skip()
	{
		mOffset = mText.Length;
		mLabel.text = mText;
	}
}
