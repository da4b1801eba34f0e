/*
 * Notice panel with two layouts. In the prompt layout, OK runs the callback that turns Bluetooth
 * on. In the scanning layout, the loading indicator shows and OK is hidden. EnterScanState
 * switches from the first layout to the second, and Cancel always closes the panel but stops a
 * scan only once scanning has begun.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OpenBlueToochNoticePanel : SingletonUI<OpenBlueToochNoticePanel>
{
    public GameObject mLoading;
    public GameObject mOKBtn;
    public GameObject mCancelBtn;
    public Text mText;
    System.Action setCallback;
    System.Action cancelScanCallback;
    protected bool mIsSearching = false;
    public void Open(System.Action set, Action cancelScan)
    {
        setCallback = set;
        cancelScanCallback = cancelScan;
    }
    public void Open(Action cancelScan)
    {
        setCallback = null;
        cancelScanCallback = cancelScan;
        EnterScanState();
    }
    public void OK()
    {
        if (setCallback != null)
        {
            setCallback();
        }
    }

    public void EnterScanState()
    {
        mIsSearching = true;
        mLoading.SetActive(true);
        mOKBtn.SetActive(false);
        // Moves the cancel button and text into the scanning layout's positions.
        mCancelBtn.transform.localPosition = new Vector3(0, -100, 0);
        mText.transform.localPosition = new Vector3(0, -20, 0);
        mText.text = "正在请求进入";
    }

    public void Cancel()
    {
        // In the prompt layout no scan is running, so cancelling only closes the panel.
        if (mIsSearching)
        {
            cancelScanCallback();
        }
        Close();
    }

    void Close()
    {
        UIManager.CloseUI(gameObject);
    }
}
