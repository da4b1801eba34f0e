/*
 * A full-screen painting viewer. On Start it loads the texture named by imageIndex into the
 * detailImage child. Plus and minus buttons step the zoom between 1 and 5, and dragging pans the
 * image within bounds that setScale recomputes at each zoom. The back button rebuilds the detail
 * panel from a prefab, hands it the same index and destroys this viewer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LayerDetailImagePanelControl : MonoBehaviour, IDragHandler, IPointerDownHandler {
    /// <summary>
    /// 当前显示的图片ID
    /// </summary>
    public int imageIndex;
    /// <summary>
    /// 当前的图片放大倍数
    /// </summary>
    private float imageScale;
    private float screenScale;
    /// <summary>
    /// 移动的最小值
    /// </summary>
    private Vector2 minSize;
    /// <summary>
    /// 移动的最大值
    /// </summary>
    private Vector2 maxSize;
    /// <summary>
    /// 罗列当前所有绘画名称
    /// </summary>
    private string[] imageNameStr = { "monalisa-01", "monalisa-02", "monalisa-03", "monalisa-04", "monalisa-05" };
    private RectTransform panelRectTransform;
    private Vector2 originalLocalPointerPosition;
    private Vector2 originalSizeDelta;    //保持原来的宽高不变
                                          // Use this for initialization
    void Start() {
        // The panel's world x is read as half of a 720-wide reference layout, so screenScale
        // converts the 720 by 1280 reference units used below into world units.
        screenScale = transform.position.x / 360;
        imageScale = 1;
        panelRectTransform = transform.Find("detailImage").GetComponent<RectTransform>();
        transform.Find("detailImage").GetComponent<Image>().sprite = createSprite(imageNameStr[imageIndex]);
        setScale();
    }

    /// <summary>
    /// 设置完当前的详情项目
    /// </summary>
    /// <param name="index"></param>
    public void setImageIndex(int index) {
        // This only stores the index. It takes effect when Start loads the sprite, so it must be
        // called before Start.
        this.imageIndex = index;
    }

    // 加号和减号不需要处理图片的位置
    /// <summary>
    /// 插入放大按钮，放在 加号按钮的 OnClick()事件里
    /// </summary>
    public void addZoom() {
        imageScale++;
        if (imageScale > 5) {
            imageScale = 5;
        }
        setScale();
    }

    /// <summary>
    ///插入缩小按钮，放在 缩小按钮的 OnClick()事件里
    /// </summary>
    public void reduceZoom() {
        imageScale--;
        if (imageScale < 1) {
            imageScale = 1;
        }
        setScale();
    }
    /// <summary>
    /// 设置大小
    /// </summary>
    private void setScale() {
        // These are the bounds for the image centre. At zoom z the image spans 720z by 1280z, so
        // its centre may move from 720-360z up to 360z and the edges stay covered. With a scale of
        // 1, zoom 1 pins the centre at (360, 640), zoom 2 allows 0 to 720 across, and zoom 5
        // allows -1080 to 1800.
        minSize = new Vector2(720 * screenScale - 360 * imageScale * screenScale, 1280 * screenScale - 640 * imageScale * screenScale);
        maxSize = new Vector2(360 * imageScale * screenScale, 640 * imageScale * screenScale);
        panelRectTransform.localScale = new Vector3(imageScale, imageScale, 1);
        // Every zoom change re-centres the image, which discards any pan.
        panelRectTransform.position = new Vector3(360 * screenScale, 640 * screenScale, transform.position.z);
    }
    public void OnPointerDown(PointerEventData data) {
        // Records the press point in the image's local space, and OnDrag measures each move from
        // it.
        originalSizeDelta = panelRectTransform.sizeDelta;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(panelRectTransform, data.position, data.pressEventCamera, out originalLocalPointerPosition);
    }

    // 只能移动在当前调整好的大小的范围内
    // 不能出现空白区域
    public void OnDrag(PointerEventData data) {
        if (panelRectTransform == null)
            return;

        Vector2 localPointerPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(panelRectTransform, data.position, data.pressEventCamera, out localPointerPosition);
        // The local offset is added directly to the world position, then clamped to the bounds
        // from setScale.
        Vector3 offsetPositionLocalSpace = localPointerPosition - originalLocalPointerPosition;
        float x = Mathf.Clamp(panelRectTransform.position.x + offsetPositionLocalSpace.x, minSize.x, maxSize.x);
        float y = Mathf.Clamp(panelRectTransform.position.y + offsetPositionLocalSpace.y, minSize.y, maxSize.y);
        panelRectTransform.position = new Vector3(x, y, panelRectTransform.position.z);
    }

    /// <summary>
    /// 返回上一级的按钮
    /// </summary>
    public void didClickImageBackBtn() {
        print("did click imageBack btn");
        GameObject detailPanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
        detailPanel.SetActive(true);
        GameObject parentObj = GameObject.Find("Canvas");
        detailPanel.transform.SetParent(parentObj.transform);
        // 设置中心点
        Vector2 targetAnchor = Vector2.zero;
        targetAnchor = new Vector2(0.5f, 0.5f);
        detailPanel.GetComponent<RectTransform>().anchorMin = targetAnchor;
        detailPanel.GetComponent<RectTransform>().anchorMax = targetAnchor;
        detailPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        detailPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        detailPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        // Passing imageIndex back lets the detail panel show the same item.
        detailPanel.GetComponent<LayerDetailPanelControl>().setImageIndex(imageIndex);
        Destroy(this.gameObject);
    }

    private Sprite createSprite(string picName) {
        Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName, false);
        // Uses the whole texture with a bottom-left pivot.
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
    }
}
