/*
 * Entry panel for five painting stages. Start turns on the shared Cbg background, fills it with
 * the last stage and fills the five thumbnails in order. Each thumbnail button opens the detail
 * panel for its stage, 0 through 4, placed one panel width to the right so the panel slides itself
 * into view. Other buttons open video 0, a text panel, or send GameOver. Every navigation loads a
 * prefab, centers it on the Canvas at 720x1280 and destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayerPanelControl : MonoBehaviour
{
    /// <summary>
    /// Texture names under texture/; the same names in the same order form bgImageNameStr in
    /// LayerDetailPanelControl, so picture n is stage n - 1 there.
    /// </summary>
    const string picture1 = "monalisa-01";
    const string picture2 = "monalisa-02";
    const string picture3 = "monalisa-03";
    const string picture4 = "monalisa-04";
    const string picture5 = "monalisa-05";

	// Use this for initialization
	void Start () {

        // Cbg sits beside this panel under the same parent and is not destroyed with it, so the
        // detail panel can later change its image.
        transform.parent.Find("Cbg").gameObject.SetActive(true);
        transform.parent.Find("Cbg/CImage").GetComponent<Image>().sprite = createSprite(picture5);

        this.transform.Find("mnlsGroup/mnls1").GetComponent<Image>().sprite = createSprite(picture1);
        this.transform.Find("mnlsGroup/mnls2").GetComponent<Image>().sprite = createSprite(picture2);
        this.transform.Find("mnlsGroup/mnls3").GetComponent<Image>().sprite = createSprite(picture3);
        this.transform.Find("mnlsGroup/mnls4").GetComponent<Image>().sprite = createSprite(picture4);
        this.transform.Find("mnlsGroup/mnls5").GetComponent<Image>().sprite = createSprite(picture5);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The five thumbnail handlers differ only in their log text and in the index given to
    /// setImageIndex, 0 for mnls1 up to 4 for mnls5.
    /// </summary>
    public void didClickMNLS1Btn()
    {
        print("did click mnsl 1 btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
        newPrefab.SetActive(true);
        GameObject parent = GameObject.Find("Canvas");
        // SetParent keeps the world transform, so the anchors, position and scale below are reset
        // to center the panel on the Canvas.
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

        // Set after anchoredPosition and overrides it with x = 720, the panel's own width, placing
        // it just past the right edge; LayerDetailPanelControl.Update then moves it left 30 units
        // a frame until x = 0.
        newPrefab.GetComponent<RectTransform>().localPosition = new Vector3(720, 0, 0);
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        // The new panel's Start runs later, so the index is already stored when Start reads it.
        newPrefab.GetComponent<LayerDetailPanelControl>().setImageIndex(0);

        // Destroy takes effect at the end of the frame, after the new panel is fully set up.
        Destroy(gameObject);
    }

    public void didClickMNLS2Btn()
    {
        print("did click mnsl 2 btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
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

        newPrefab.GetComponent<RectTransform>().localPosition = new Vector3(720, 0, 0);
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        newPrefab.GetComponent<LayerDetailPanelControl>().setImageIndex(1);

        Destroy(gameObject);
    }

    public void didClickMNLS3Btn()
    {
        print("did click mnsl 3 btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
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

        newPrefab.GetComponent<RectTransform>().localPosition = new Vector3(720, 0, 0);
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        newPrefab.GetComponent<LayerDetailPanelControl>().setImageIndex(2);

        Destroy(gameObject);
    }

    public void didClickMNLS4Btn()
    {
        print("did click mnsl 4 btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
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

        newPrefab.GetComponent<RectTransform>().localPosition = new Vector3(720, 0, 0);
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        newPrefab.GetComponent<LayerDetailPanelControl>().setImageIndex(3);

        Destroy(gameObject);
    }

    public void didClickMNLS5Btn()
    {
        print("did click mnsl 5 btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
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

        newPrefab.GetComponent<RectTransform>().localPosition = new Vector3(720, 0, 0);
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        // Index 4 is the highest one the detail panel's five-entry arrays accept.
        newPrefab.GetComponent<LayerDetailPanelControl>().setImageIndex(4);

        Destroy(gameObject);
    }

    public void didClickVideoBtn()
    {
        print("did click Layer video btn");

        // Unlike the thumbnail handlers, this sets no off-screen offset, so the video panel
        // appears centered at once.
        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "videoplaypanel", false);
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
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        // Video 0 belongs to this list; the detail panel requests its stage index plus one, so the
        // two never ask for the same video.
        newPrefab.GetComponent<RenderHeads.Media.AVProVideo.Demos.VideoPlayPanelControl>().setVideoIndex(0);

        Destroy(gameObject);

    }

    public void didClickDetailBtn()
    {
        print("did click Layer detail btn");

        // No index and no offset are passed, so this panel appears centered immediately.
        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layertextpanel", false);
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
        
        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        Destroy(gameObject);
    }

    public void didClickExitBtn()
    {
        print("did click Layer exit btn");

        // Sends GameOver without destroying this panel or opening another.
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

    Sprite createSprite(string picName)
    {
        // Each call creates a new Sprite over the whole texture, with its pivot at the bottom-left
        // corner (0, 0).
        Texture2D texture = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName, false);

        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.0f, 0.0f));
    }
}
