/*
 * Handles the scan panel's two buttons. The detail button loads the scan text panel, lays it out
 * as a centered 720 by 1280 rect under the Canvas and destroys this panel. The exit button sends
 * the "GameOver" event through LogicManager.
 */
using UnityEngine;

public class ScanPanelControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void didClickScanDetailBtn()
    {
        GameObject scanTextPanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "scantextpanel", false);
        scanTextPanel.SetActive(true);

        GameObject parent = GameObject.Find("Canvas");
        scanTextPanel.transform.SetParent(parent.transform);

        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        scanTextPanel.GetComponent<RectTransform>().anchorMin = anchor;
        scanTextPanel.GetComponent<RectTransform>().anchorMax = anchor;
        scanTextPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        scanTextPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        scanTextPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(720f, 1280f);

        // The panel destroys itself once its replacement is in place, and the scan text panel's
        // back button later creates a new scan panel.
        Destroy(gameObject);
    }

    public void didClickScanExitBtn()
    {
        print("click scan exit");
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

}
