using UnityEngine;
using UnityEngine.UI;

public class ScanTextPanelControl : MonoBehaviour {

	// Use this for initialization
	void Start () {

        transform.parent.Find("Cbg").gameObject.SetActive(true);

        transform.parent.Find("Cbg/CImage").GetComponent<Image>().sprite = createSprite("monalisa-05");

    }

    // Update is called once per frame
    void Update () {
		
	}

    public void didClickScanDetailBackBtn()
    {
        print(" did click scanText Back btn");

        GameObject obj = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "scanpanel", false);
        obj.SetActive(true);

        GameObject parent = GameObject.Find("Canvas");

        transform.parent.Find("Cbg").gameObject.SetActive(false);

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

    private Sprite createSprite(string picName)
    {
        Texture2D tempT = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName, false);

        Texture2D t = tempT;
        Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0, 0));

        return sprite;
    }
}
