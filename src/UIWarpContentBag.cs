/*
 * Recycling scroll list for bag items. Init sizes the content RectTransform for dataCount entries,
 * destroys the earlier item objects and creates items for the first viewCount lines, each one a
 * prefab loaded through ResourceManager with a UIWarpContentItemBag attached. Scrolling turns
 * content.anchoredPosition into a first-visible line index and creates items for any data index in
 * that window that has none yet, taking items from the unUseItem queue before loading new ones.
 * Each item positions itself and calls onInitializeItem when its Index is set, so AddItem and
 * DelItem only shift indices and refill the window. Awake must run before Init, because Awake
 * creates both item collections.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class UIWarpContentBag : MonoBehaviour
{
    /// <summary>
    /// Called with an item's game object and its data index each time the item is given an index of
    /// 0 or more.
    /// </summary>
    public delegate void OnInitializeItem(GameObject go, int dataIndex);

    public OnInitializeItem         onInitializeItem;

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }
    public Arrangement              arrangement;
    /// <summary>
    /// Items per row in Vertical mode, or per column in Horizontal mode. The Range attribute keeps
    /// the Inspector value at 1 or more, so the divisions by it do not hit zero.
    /// </summary>
    [Range(1, 50)]
    public int                      maxPerLine                  = 1;
    public float                    cellWidth                   = 200f;
    public float                    cellHeight                  = 200f;
    [Range(0f, 50f)]
    public float                    cellWidthSpace              = 0f;
    [Range(0f, 50f)]
    public float                    cellHeightSpace             = 0f;
    /// <summary>
    /// Counts lines, not items, for each refill, so the window covers viewCount * maxPerLine
    /// indices.
    /// </summary>
    [Range(0, 30)]
    public int                      viewCount               = 5;
    
    public ScrollRect               scrollRect;
    public RectTransform            content;
    public string                   itemName;

    private int                     dataCount;
    /// <summary>
    /// The first visible line that was last built. It starts at -1 before any refill.
    /// </summary>
    private int                     curScrollPerLineIndex       = -1;
    private List<UIWarpContentItemBag> listItem;
    private Queue<UIWarpContentItemBag> unUseItem;
    private ResourceSource          source;
    private string                  sourceType;

    void Awake()
    {
        listItem        = new List<UIWarpContentItemBag>();
        unUseItem       = new Queue<UIWarpContentItemBag>();
    }

    public void Init(int dataCount, ResourceSource _source, string _sourceType)
    {
        if (scrollRect == null || content == null)
        {
            Debug.LogError("异常:请检测<" + gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值...."+ scrollRect +" _"+ content+"_");
            return;
        }
        // A zero or negative count returns before touching the existing items, so the earlier
        // items stay on screen.
        if (dataCount <= 0)
        {
            return;
        }

        this.source = _source;
        this.sourceType = _sourceType;

        // Runs before the old items are destroyed, and it resizes the content only when the count
        // differs from the previous one.
        setDataCount(dataCount);
        // RemoveAllListeners keeps repeated Init calls from stacking onValueChanged handlers.
        scrollRect.onValueChanged.RemoveAllListeners();
        scrollRect.onValueChanged.AddListener(onValueChanged);
        foreach (UIWarpContentItemBag item in listItem)
        {
            if (item != null) Destroy(item.gameObject);
        }
        foreach (UIWarpContentItemBag item in unUseItem)
        {
            if (item != null) Destroy(item.gameObject);
        }
        unUseItem.Clear();
        listItem.Clear();
        setUpdateRectItem(0);
    }

    private void setDataCount(int count)
    {
        // An equal count skips the content resize.
        if (dataCount == count)
        {
            return;
        }
        dataCount = count;

        setUpdateContentSize();
    }

    private void onValueChanged(Vector2 vt2)
    {
        
        switch (arrangement)
        {
            case Arrangement.Vertical:
                // Normalized positions at or past either end, including elastic overscroll, are
                // ignored.
                if (vt2.y >= 1 || vt2.y <= 0) return;
                break;
            case Arrangement.Horizontal:
                if (vt2.x <= 0 || vt2.x >= 1) return;
                break;
        }

        int scrollPerLineIndex = getCurScrollPerLineIndex();
        // Only a change of visible line triggers item creation, so scrolling within a line does
        // nothing.
        if (scrollPerLineIndex == curScrollPerLineIndex)
        {
            return;
        }
        setUpdateRectItem(scrollPerLineIndex);
    }

    /// <summary>Update the position and data of item</summary>
    public void UpdateRectItem()
    {
        setUpdateRectItem(getCurScrollPerLineIndex());
    }

    /// <summary>
    /// Creates items only. Items that already exist for indices outside the new window stay where
    /// they are.
    /// </summary>
    private void setUpdateRectItem(int scrollPerLineIndex)
    {
        if (scrollPerLineIndex < 0)
        {
            return;
        }

        curScrollPerLineIndex = scrollPerLineIndex;
        int start_index = curScrollPerLineIndex * maxPerLine;
        int end_index = (curScrollPerLineIndex + viewCount) * maxPerLine;

        for (int i = start_index; i < end_index; i++)
        {
            if (i >= dataCount)
            {
                continue;
            }

            if (isExistDataByDataIndex(i))
            {
                continue;
            }

            createItem(i);            
        }
    }

    /// <summary>Add a data into list </summary>
    /// <param name="dataIndex">Index</param>
    public void AddItem(int dataIndex)
    {
        // A dataIndex equal to dataCount is allowed and appends at the end.
        if (dataIndex < 0 || dataIndex > dataCount)
        {
            return;
        }

        bool isCreatedMaxInstance = false;
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            UIWarpContentItemBag item = listItem[i];
            // True when the last data index already has an item, meaning the end of the list lies
            // inside the built range.
            if (item.Index >= dataCount - 1)
            {
                isCreatedMaxInstance = true;
                break;
            }
        }

        setDataCount(dataCount + 1);

        if (isCreatedMaxInstance) //have been create max instance,then move item and set data
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                UIWarpContentItemBag item = listItem[i];
                int index = item.Index;
                // Example: dataCount 4 with items 0 to 3 and AddItem(1) turns items 1, 2 and 3
                // into 2, 3 and 4, and the refill below creates index 1.
                if (index >= dataIndex)
                {
                    item.Index = index + 1;
                }
                item = null;
            }
            setUpdateRectItem(getCurScrollPerLineIndex());
        }
        else//not create the instance, just reset the index, the position auto set in instance by index
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                UIWarpContentItemBag item = listItem[i];
                int index = item.Index;
                if (index >= dataIndex)
                {
                    // Assigning the same value still runs the Index setter, which repositions the
                    // item and calls onInitializeItem again.
                    item.Index = index;
                }
                item = null;
            }
        }        
    }

    /// <summary>Remove a data from list</summary>
    /// <param name="dataIndex">Index</param>
    public void DelItem(int dataIndex)
    {
        if (dataIndex < 0 || dataIndex >= dataCount)
        {
            return;
        }
        
        // Measured before the count is decremented; it is true when every data index could already
        // have an item.
        bool isCreatedMaxInstance = (listItem.Count >= dataCount);
        setDataCount(dataCount - 1);
        // Walking backward keeps the earlier list positions valid after Remove.
        for (int i = listItem.Count - 1; i >= 0; --i)
        {
            UIWarpContentItemBag item = listItem[i];
            int index = item.Index;
            if (index == dataIndex)
            {
                listItem.Remove(item);
                if (isCreatedMaxInstance)
                {
                    Destroy(item.gameObject);
                }
                else
                {
                    // Index -1 makes the setter skip onInitializeItem, and createItem later reuses
                    // the queued item.
                    item.Index = -1;
                    unUseItem.Enqueue(item);
                }
            }
            // Example: dataCount 10 with items 0 to 3 and DelItem(2) turns item 3 into 2 and
            // queues the old item 2, and the refill reuses it for index 3.
            if(index > dataIndex)
            {
                item.Index = index - 1;
            }
        }
        setUpdateRectItem(getCurScrollPerLineIndex());
    }

    /// <summary>
    /// Get item position 
    /// </summary>
    public Vector3 getLocalPositionByIndex(int index)
    {
        float x = 0f;
        float y = 0f;
        float z = 0f;
        // Example for Vertical with maxPerLine 3, cell size 200 and spacing 10: index 7 sits in
        // column 1 and row 2, at (210, -420). Horizontal swaps the roles of row and column.
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                x = (index / maxPerLine) * (cellWidth + cellWidthSpace);
                y = -(index % maxPerLine) * (cellHeight + cellHeightSpace);
                break;
            case Arrangement.Vertical:
                x = (index % maxPerLine) * (cellWidth + cellWidthSpace);
                y = -(index / maxPerLine) * (cellHeight + cellHeightSpace);
                break;
        }
        return new Vector3(x, y, z);
    }

    private void createItem(int dataIndex)
    {
        UIWarpContentItemBag item;
        // Queued items are reused before a new prefab is loaded.
        if (unUseItem.Count > 0)
        {
            item = unUseItem.Dequeue();
        }
        else
        {
            item = addChild(content).AddComponent<UIWarpContentItemBag>();           
        }
        // WarpContent has to be set before Index, because the Index setter reads it.
        item.WarpContent = this;
        item.Index = dataIndex;
        listItem.Add(item);
    }

    /// <summary>
    /// 是否存在数据 防止数据Index错误
    /// </summary>
    private bool isExistDataByDataIndex(int dataIndex)
    {
        if (listItem == null || listItem.Count <= 0) return false;

        for( int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].Index == dataIndex)
                return true;
        }
        return false;
    }

    private int getCurScrollPerLineIndex()
    {
        // Example: a vertical offset of 650 with cell height 200 and spacing 10 gives floor(650 /
        // 210) = 3.
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                Vector2 v2 = content.anchoredPosition;
                return Mathf.FloorToInt(Mathf.Abs(v2.x) / (cellWidth+cellWidthSpace));            
            case Arrangement.Vertical:
                return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.y) / (cellHeight+cellHeightSpace));
            default:
                return 0;
        }
    }

    public void setUpdateContentSize()
    {
        // Example: dataCount 7 and maxPerLine 3 give 3 lines, so with cell height 200 and spacing
        // 10 the vertical content height is 3 * 200 + 2 * 10 = 620.
        int line = Mathf.CeilToInt((float)dataCount / (float)maxPerLine);
        switch (arrangement)
        {
            case UIWarpContentBag.Arrangement.Horizontal:
                content.sizeDelta = new Vector2(cellWidth * line + cellWidthSpace*(line-1), content.sizeDelta.y);
                break;
            case UIWarpContentBag.Arrangement.Vertical:
                content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight * line + cellHeightSpace * (line - 1));
                break;
        }
    }

    private GameObject addChild( Transform parent)
    {
        if (parent == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild( parent = null)");
            return null;
        }
        // Loads the item using the source, sourceType and itemName fields set by Init.
        GameObject goChild = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(source, sourceType, itemName, false);


        if (goChild == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild( goChild = null)");
            return null;
        }
        goChild.layer = parent.gameObject.layer;
        // worldPositionStays is true, so the local transform can differ from the prefab's; the
        // Index setter then resets position and scale.
        goChild.transform.SetParent(parent, true);
        return goChild;
    }


    void OnDestroy()
    {
        // Drops the references so the destroyed component holds no scene objects.
        scrollRect      = null;
        content         = null;
        onInitializeItem = null;
        listItem.Clear();
        unUseItem.Clear();
        listItem        = null;
        unUseItem       = null;
    }
}
