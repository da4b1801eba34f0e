/*
 * Runs the scan text panel. On Start it shows the Cbg sibling and fills its CImage with a sprite
 * made from the monalisa-05 texture. Its back button recreates the scan panel under the Canvas,
 * hides Cbg again and destroys this panel.
 */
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

        GameObject scanPanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "scanpanel", false);
        scanPanel.SetActive(true);

        GameObject parent = GameObject.Find("Canvas");

        // Cbg is a sibling rather than a child, so destroying this panel alone would leave it
        // shown; it is hidden here to undo Start.
        transform.parent.Find("Cbg").gameObject.SetActive(false);

        scanPanel.transform.SetParent(parent.transform);

        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        scanPanel.GetComponent<RectTransform>().anchorMin = anchor;
        scanPanel.GetComponent<RectTransform>().anchorMax = anchor;
        scanPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        scanPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        scanPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(720f, 1280f);


        Destroy(gameObject);
    }

    private Sprite createSprite(string picName)
    {
        Texture2D texture = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName, false);

        // The sprite covers the whole texture, with pivot (0, 0) at its bottom-left corner.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));

        return sprite;
    }
}
