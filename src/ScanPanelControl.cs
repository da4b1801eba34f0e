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
        GameObject obj = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "scantextpanel", false);
        obj.SetActive(true);

        GameObject parent = GameObject.Find("Canvas");
        obj.transform.SetParent(parent.transform);

        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        obj.GetComponent<RectTransform>().anchorMin = anchor;
        obj.GetComponent<RectTransform>().anchorMax = anchor;
        obj.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        obj.GetComponent<RectTransform>().localScale = Vector3.one;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(720f, 1280f);

        Destroy(gameObject);
    }

    public void didClickScanExitBtn()
    {
        print("click scan exit");
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

}
