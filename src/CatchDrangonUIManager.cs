/*
 * Keeps one instance of each catching screen and tip, creating it on first open and reusing it
 * afterward. Screens are shown by setting their local scale to one and hidden by scaling it to
 * zero, so they stay active and keep their state between uses. Most are opened through UIManager
 * on the top layer; the success screen is instead loaded as a prefab and put under the object
 * named Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// UI控制管理
/// </summary>
public class CatchDrangonUIManager : SingletonBehaviour<CatchDrangonUIManager>
{
    public GameObject CatchGamePanel;
    public GameObject CatchSuccessPanel;

    public GameObject EscapeTip;//逃跑提示
    public GameObject NoBallTip;
    public GameObject Catchhelppanel;//帮助提示

    public void InitUI()
    {
        if (CatchGamePanel == null)
        {
            CatchGamePanel = UIManager.Instance.OpenUI<GameObject>("CatchGamePanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        }
    }

    public void OpenCatchSuccessPanel()
    {
        if (CatchSuccessPanel == null)
        {
            CatchSuccessPanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "CatchSuccessPanel");
            // Setting transform.parent keeps the world transform, so the three resets below are
            // needed to put it at the canvas center at normal size.
            CatchSuccessPanel.transform.parent = GameObject.Find("Canvas").transform;
        }
        CatchSuccessPanel.transform.localPosition = Vector3.zero;
        CatchSuccessPanel.transform.localEulerAngles = Vector3.zero;
        CatchSuccessPanel.transform.localScale = Vector3.one;
        // Showing the result hides the catching screen, which must already exist at this point.
        CloseCatchGamePanel();
    }

    public void OpenEscapeTip()//逃跑提示
    {
        if (EscapeTip == null)
        {
            EscapeTip = UIManager.Instance.OpenUI<GameObject>("EscapeTip", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        }
        EscapeTip.transform.localScale = Vector3.one;
    }

    public void OpenNoBallTip()
    {
        if (NoBallTip == null)
        {
            NoBallTip = UIManager.Instance.OpenUI<GameObject>("NoBallTip", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        }
        NoBallTip.transform.localScale = Vector3.one;
    }

    public void OpenCatchhelppanel()
    {
        if (Catchhelppanel == null)
        {
            Catchhelppanel = UIManager.Instance.OpenUI<GameObject>("Catchhelppanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        }
        Catchhelppanel.transform.localScale = Vector3.one;
    }




    /// <summary>
    /// Each close method needs its object to exist already, from the matching open or from the
    /// inspector; none of them creates it.
    /// </summary>
    public void CloseCatchGamePanel()
    {
        CatchGamePanel.transform.localScale = Vector3.zero;
    }

    public void CloseCatchSuccessPanel()
    {
        CatchSuccessPanel.transform.localScale = Vector3.zero;
    }

    public void CloseEscapeTip()
    {
        EscapeTip.transform.localScale = Vector3.zero;
    }

    public void CloseNoBallTip()
    {
        NoBallTip.transform.localScale = Vector3.zero;
    }

    public void CloseCatchhelppanel()
    {
        Catchhelppanel.transform.localScale = Vector3.zero;
    }

}
