/*
 * Overlay that shows a message over a background whose alpha Open sets; it is shown and hidden by
 * scale, and _Open is true only at scale one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : SingletonUI<LoadingPanel>
{
	public Image mBg;
	public Text mText;

	public bool _Open
	{
		get
		{
			return transform.localScale == Vector3.one;
		}
	}

	public void Open(string text="",float alpha=0.5f)
	{
		mBg.color = new Color(mBg.color.r, mBg.color.g, mBg.color.b, alpha);
		SetText(text);
		transform.localScale = Vector3.one * 1;
	}

	public void SetText(string text)
	{
		mText.text = text;
	}

	public void Close()
	{
		transform.localScale = Vector3.zero;
	}
}
