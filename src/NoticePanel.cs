/*
 * Message dialog with an OK button and an optional cancel button. The three Open overloads pick
 * the layout: with a cancel action, OK moves left to x -100 and cancel appears; otherwise OK is
 * centred and cancel is hidden. OK and Cancel close the panel before running the stored action, so
 * that action can reopen the panel with a new message.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class NoticePanel : SingletonUI<NoticePanel>
{

    public RectTransform ok_btn;
    public RectTransform cancel_btn;
    public Text notice_text;
    /// <summary>
    /// The open state is kept by this flag rather than by the scale, and other code can set it
    /// through _Open.
    /// </summary>
    private bool open = false;
    public bool _Open
    {
        get
        {
            return open;
        }
        set
        {
            open = value;
        }
    }

    Action ok;
    Action cancel;

    public void Open(string text, Action ok, Action cancel)
    {
        notice_text.text = text;
        this.ok = ok;
        this.cancel = cancel;
        this.ok_btn.localPosition = new Vector3(-100, this.ok_btn.localPosition.y, this.ok_btn.localPosition.z);
        this.cancel_btn.gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        open = true;
    }
    public void Open(string text, Action ok)
    {
        notice_text.text = text;
        this.ok = ok;
        cancel = null;
        this.ok_btn.localPosition = new Vector3(0, this.ok_btn.localPosition.y, this.ok_btn.localPosition.z);
        this.cancel_btn.gameObject.SetActive(false);
        transform.localScale = Vector3.one;
        open = true;
    }
    public void Open(string text)
    {
        ok = null;
        cancel = null;
        notice_text.text = text;
        this.ok_btn.localPosition = new Vector3(0, this.ok_btn.localPosition.y, this.ok_btn.localPosition.z);
        this.cancel_btn.gameObject.SetActive(false);
        transform.localScale = Vector3.one;
        open = true;
    }
    public void Close()
    {
        transform.localScale = Vector3.zero;
        open = false;
    }

    public void OK()
    {
        Close();
        if (ok != null)
        {
            ok();
        }
    }

    public void Cancel()
    {
        Close();
        if (cancel != null)
        {
            cancel();
        }
    }

}
