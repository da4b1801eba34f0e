// Stand-in for UniWebView 2: a web view that loads nothing. It keeps the page's address and whether it is shown,
// reports the load as complete on the next frame, and closes on the device's back key, as the real view's toolbar
// and back button do. Compiled with the game, as it uses the game's enums.
using System;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url;
    public bool toolBarShow;
    /// <summary>Whether the view is on screen, and the page it last loaded.</summary>
    public bool Shown { get; private set; }
    public string LoadedUrl { get; private set; }
    bool m_Loading;

    public void Load() { m_Loading = true; }
    public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
    {
        Shown = true;
        if (InsetsForScreenOreitation != null) InsetsForScreenOreitation(this, UniWebViewOrientation.Portrait);
        if (finishAction != null) finishAction();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) Shown = false;
        if (!m_Loading) return;
        m_Loading = false;
        LoadedUrl = url;
        if (OnLoadComplete != null) OnLoadComplete(this, true, null);
    }
}
