/*
 * Overlay message panel with no background image; it is shown and hidden by scale, and _Open is
 * true only while the scale is exactly one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel2 : SingletonUI<LoadingPanel2>
{
    public Text mText;

    public bool _Open
    {
        get
        {
            return transform.localScale == Vector3.one;
        }
    }

    public void Open(string text = "", float alpha = 1f)
    {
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
