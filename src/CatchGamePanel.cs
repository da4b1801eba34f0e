/*
 * Runs the catching screen: it starts AR, fills the ball bar from bag data, and switches between
 * AR and the 3DBJ backdrop. CatchGamePanelStart must run first, because it finds the backdrop and
 * wires the buttons that the switches rely on. Each switch updates the logic manager's static
 * isOpenAr flag and its target position, then asks for a new ball.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyAR;

public class CatchGamePanel : SingletonBehaviour<CatchGamePanel>
{
    public Button arOpenButton;
    public Button arCloseButton;
    public Button closeButton;
    public Button helpButotn;

    public List<GameObject> goBallList;
    public int _ballNum;
    public bool isSend = true;
    private string helpKey = "help";

    public GameObject playerCamera;
    GameObject canvas;
    GameObject BJ;
    public void CatchGamePanelStart()
    {
        // Once AR is ready, InitAROK makes the main camera clear only depth, so the color buffer
        // drawn by earlier rendering is kept.
        EasyAR.EasyARTools.InitAR(InitAROK, 1f);

        BJ = GameObject.Find("Canvas").transform.Find("3DBJ").gameObject;

        InitButton();
    }
    void InitAROK()
    {
        Camera.main.clearFlags = CameraClearFlags.Depth;
    }

    /// <summary>
    /// 刷新球
    /// </summary>
    /// <param name="data"></param>
    public void UpdateBallList(jsondata_user_data data)
    {
        // All slots are hidden first, so null data leaves the bar empty and slots from an older
        // list never stay visible.
        HideBallList();
        if (data != null)
        {
            if (data.result.Count == 0)
            {
                CatchDrangonUIManager.Instance.OpenNoBallTip();
                return;
            }
            for (int i = 0; i < data.result.Count; i++)
            {
                // Balls beyond the slot count are dropped: 5 entries with 3 slots show only the
                // first three.
                if (i >= goBallList.Count)
                {
                    return;
                }
                goBallList[i].SetActive(true);
                goBallList[i].GetComponent<CatchBallItem>().SetData(data.result[i], i);
            }
        }
    }

    public void UpdateBallList(int ballNum,int bagIndex)
    {
        _ballNum = ballNum;
        // A slot whose count drops to zero or below is hidden rather than showing 0.
        if (_ballNum <= 0)
        {
            goBallList [bagIndex].SetActive(false);
        }
        else
        {
            goBallList[bagIndex].GetComponent<CatchBallItem>().SetData(ballNum);
        }
    }

    /// <summary>
    /// 隐藏球
    /// </summary>
    public void HideBallList()
    {
        for (int i = 0; i < goBallList.Count; i++)
        {
            goBallList[i].SetActive(false);
        }
    }
    /// <summary>
    /// 按钮添加监听
    /// </summary>
    public void InitButton()
    {
        // Each button leads to the other state: arOpenButton is the one visible in AR mode, so it
        // turns AR off, and arCloseButton turns it on.
        arOpenButton.onClick.AddListener(()=> ARCloseButton());
        arCloseButton.onClick.AddListener(()=> AROpenButton());
        closeButton.onClick.AddListener(()=> CloseButton());
        helpButotn.onClick.AddListener(() => HelpButton());
    }

    public void HelpButton()
    {
        CatchDrangonUIManager.Instance.OpenCatchhelppanel();
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public void CloseButton()
    {
        // The message is sent only while isSend is true; GameOver fires either way.
        if (isSend)
        {
            CatchDragonLogicManager.Instance.Message_SanUserArticleid();
        }
        LogicManager.Instance.SentEvent("GameOver");
    }

    public void ArState()
    {
        BJ.SetActive(false);
        arOpenButton.gameObject.SetActive(true);
        arCloseButton.gameObject.SetActive(false);

        CatchDragonLogicManager.Instance.OpenAr();
        CatchDragonLogicManager.isOpenAr = true;
    }
    public void NomalState()
    {
        BJ.SetActive(true);
        arOpenButton.gameObject.SetActive(false);
        arCloseButton.gameObject.SetActive(true);
        CatchDragonLogicManager.Instance.CloseAr();
        CatchDragonLogicManager.isOpenAr = false;
    }

    void AROpenButton()
    {
        ArState();
        EasyARBehaviour.Instance.arCamera.enabled = true;
        CatchDragonLogicManager.Instance.ArTargetPos();
        CatchDragonLogicManager.Instance.AddBall();
    }

    void ARCloseButton()
    {
        NomalState();
        EasyARBehaviour.Instance.arCamera.enabled =false;
        CatchDragonLogicManager.Instance.TargetPos();
        CatchDragonLogicManager.Instance.AddBall();
    }
}
