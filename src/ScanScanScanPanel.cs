/*
 * Scan game UI that wires the exit, tip and award-close buttons and toggles scanning through the
 * ScanMainLogic held in ScanManager. Opening the tip panel stops tracking, and closing it starts
 * tracking again. Award rows are cloned from the ItemUi template under ItemContent. They are
 * destroyed when the award panel closes, which also restarts scanning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScanScanScanPanel : MonoBehaviour {

    public Button ExitBtn;
    public Button TipBtn;
    public Button CloseTipBtn;
    public Button CloseAwardBtn;

    public GameObject TipPanel;
    public GameObject ScanPanel;

    public GameObject AwardPanel;
    public GameObject ItemUi;
    public GameObject ItemContent;
    private List<GameObject> awardList = new List<GameObject>();

    /// <summary>
    /// ScanMainLogic.InitUI assigns this right after opening the panel. Every button handler
    /// dereferences it, so it must be set before any click.
    /// </summary>
    public ScanMainLogic ScanManager { private get; set; }

	// Use this for initialization
	void Start () {
        ExitBtn.onClick.AddListener(OnExitBtn);
        TipBtn.onClick.AddListener(OnTipBtn);
        CloseTipBtn.onClick.AddListener(OnCloseTipBtn);

        CloseAwardBtn.onClick.AddListener(CloseAwardPanel);
	}
	
    public void OpenAwardPanel(List<ItemGroup> list)
    {
        AwardPanel.SetActive(true);

        CommonItemUI ui;
        GameObject awardItem;
        foreach (ItemGroup item in list)
        {
           // Each clone is recorded in awardList so CloseAwardPanel can destroy it.
           // SetActive(true) shows the clone even when the ItemUi template is inactive.
           awardItem = GameObject.Instantiate(ItemUi,ItemContent.transform);
           ui = awardItem.GetComponent<CommonItemUI>();
           ui.InitData(item);
           awardItem.SetActive(true);
           this.awardList.Add(awardItem);
        }
    }

    public void CloseAwardPanel()
    {
        foreach(GameObject item in this.awardList)
        {
            Destroy(item);
        }
        // Clearing after destroying keeps stale references from being destroyed again the next
        // time the panel closes.
        this.awardList.Clear();

        AwardPanel.SetActive(false);

        this.ScanManager.StartScan();
    }


    void OnExitBtn()
    {
        this.ScanManager.ExitGame();
    }

    void OnTipBtn()
    {
        TipPanel.SetActive(true);
        ScanPanel.SetActive(false);
        ScanManager.StopScan();
    }

    void OnCloseTipBtn()
    {
        TipPanel.SetActive(false);
        ScanPanel.SetActive(true);
        ScanManager.StartScan();
    }
}
