/*
 * Shows web pages in a single UniWebView that is created on first use under a child object and
 * reused afterwards. Open optionally shows a loading panel, and the load-complete handler closes
 * it again once the page finishes.
 */
using UnityEngine;
using DG.Tweening;

public class WebManager : SingletonBehaviour<WebManager>
{
    protected GameObject mUniWebObj;
    protected UniWebView mUniWebView;

    protected bool mShowLoading = false;

    public void Open(string url,bool showloading = true)
    {
        // Remembered so OnLoadComplete closes the loading panel only when this Open showed it.
        mShowLoading = showloading;
        if (showloading)
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f);
        }
        else
        {
            SingletonUI<LoadingPanel>.Instance.Close();
        }
        if (mUniWebObj == null)
        {
            mUniWebObj = new GameObject("Web");
            mUniWebObj.transform.SetParent(transform);
        }
        // Handlers are attached only when the component is created, so repeated opens do not
        // subscribe them twice.
        if (mUniWebView == null)
        {
            mUniWebView = mUniWebObj.AddComponent<UniWebView>();
            mUniWebView.OnLoadComplete += OnLoadComplete;
            mUniWebView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            mUniWebView.toolBarShow = true;
        }
        mUniWebView.url = url;
        mUniWebView.Load();
        mUniWebView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (mShowLoading)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
        }
        if (!success)
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
        }
    }


    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        // Zero insets on every edge for every orientation.
        return new UniWebViewEdgeInsets(0, 0, 0, 0);
    }
}
