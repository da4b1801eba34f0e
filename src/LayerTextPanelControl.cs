/*
 * Holds only the back button of a text panel: it loads the layerbpanel prefab, centers it on the
 * Canvas at 720x1280 and destroys this panel. Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayerTextPanelControl : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void didClickLayerTextBackBtn()
    {
        print(" did click layerText Back btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerbpanel", false);
        newPrefab.SetActive(true);
        GameObject parent = GameObject.Find("Canvas");
        newPrefab.transform.SetParent(parent.transform);

        //锚点
        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        newPrefab.GetComponent<RectTransform>().anchorMin = anchor;
        newPrefab.GetComponent<RectTransform>().anchorMax = anchor;
        //位置
        newPrefab.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        //设置缩放
        newPrefab.GetComponent<RectTransform>().localScale = Vector3.one;

        // Going through transform reaches the same RectTransform as newPrefab.GetComponent in the
        // lines above.
        newPrefab.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        // Deferred to the end of the frame, so the new panel is already placed when this one goes.
        Destroy(gameObject);
    }
}
