using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIWarpContentQiQiu : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal = 0,
        Vertical = 1,
    }

    // 参数
    public Arrangement arrangement;
    /// <summary>
    /// The inspector range keeps this at least 1. It is the divisor in every index-to-line
    /// calculation.
    /// </summary>
    [Range(1, 50)]
    public int maxPerLine = 1;          // 每行列数
    public float cellWidth = 200;
    public float cellHeight = 200;
    [Range(0, 50)]
    public float cellWidthSpace = 0;    // 列间距
    [Range(0, 50)]
    public float cellHeightSpace = 0;   // 行间距
    [Range(0, 30)]
    public int viewCount = 5;     // 虚拟列数，用于计算x,y

    public ScrollRect scrollRect;
    public RectTransform content; 
    public string itemName;
 
    private int dataCount;
    /// <summary>
    /// Holds the first visible line that items were last created for. It becomes 0 in Init, and
    /// onValueChanged does no work while the value is unchanged.
    /// </summary>
    private int curScrollPerLineIndex = -1;
    private List<UIWarpContentItemQiQiu> listItem;
    /// <summary>
    /// Holds items detached from data (Index -1). createItem takes from here before loading a new
    /// prefab.
    /// </summary>
    private Queue<UIWarpContentItemQiQiu> unUseItem;

    /// <summary>
    /// Only the three-argument Init sets source and sourceType. addChild loads prefabs with
    /// whatever values they hold.
    /// </summary>
    private ResourceSource source;
    private string sourceType;

    public delegate void OnInitializeItem(GameObject go, int dataIndex);
    public OnInitializeItem onInitializeItem;

    void Awake()
    {
        listItem = new List<UIWarpContentItemQiQiu>();
        unUseItem = new Queue<UIWarpContentItemQiQiu>();
    }

    // 初始化 ScrollView
    public void Init(int dataCount)
    {
        if (scrollRect == null || content == null)
        {
            Debug.LogError("异常:请检测<" + gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值...." + scrollRect + " _" + content + "_");
            return;
        }

        // A zero or negative count returns early and leaves the previous count, listener and items
        // untouched.
        if (dataCount <= 0)
            return;

        setDataCount(dataCount);

        // RemoveAllListeners also drops any other listener on the ScrollRect. Repeated Init calls
        // therefore leave exactly one subscription.
        scrollRect.onValueChanged.RemoveAllListeners();
        scrollRect.onValueChanged.AddListener(onValueChanged);

        unUseItem.Clear();
        listItem.Clear();

        setUpdateRectItem(0);
    }

    public void Init(int dataCount, ResourceSource _source, string _sourceType)
    {
        if (scrollRect == null || content == null)
        {
            Debug.LogError("异常:请检测<" + gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content、GoItemPrefab 是否存在值...." + scrollRect + " _" + content + "_");
            return;
        }

        if (dataCount <= 0)
            return;

        source = _source;
        sourceType = _sourceType;

        setDataCount(dataCount);

        scrollRect.onValueChanged.RemoveAllListeners();
        scrollRect.onValueChanged.AddListener(onValueChanged);

        unUseItem.Clear();
        listItem.Clear();

        setUpdateRectItem(0);
    }

    // 设置数量
    void setDataCount(int count)
    {
        // An equal count returns before resizing, so the content rect is recomputed only when the
        // count changes.
        if (dataCount == count)
            return;

        dataCount = count;

        setUpdateContentSize();
    }

    // 滚动回调
    void onValueChanged(Vector2 vt2)
    {
        switch (arrangement)
        {
            case Arrangement.Vertical:
                {
                    // Normalized positions at or beyond either end (0 or 1) are ignored, so
                    // overscroll at the edges creates nothing.
                    if (vt2.y >= 1 || vt2.y <= 0)
                        return;
                }
                break;
            case Arrangement.Horizontal:
                {
                    if (vt2.x <= 0 || vt2.x >= 1)
                        return;
                }
                break;
        }

        int _curScrollPerLineIndex = getCurScrollPerLineIndex();
        // Scrolling within the same line does nothing. Only a new first visible line triggers
        // creation.
        if (_curScrollPerLineIndex == curScrollPerLineIndex)
            return;

        setUpdateRectItem(_curScrollPerLineIndex);
    }

    public void UpdateRectItem()
    {
        setUpdateRectItem(getCurScrollPerLineIndex());
    }

    void setUpdateRectItem(int scrollPerLineIndex)
    {
        if (scrollPerLineIndex < 0)
            return;

        curScrollPerLineIndex = scrollPerLineIndex;

        int nFromIndex = curScrollPerLineIndex * maxPerLine;
        int nToIndex = (curScrollPerLineIndex + viewCount) * maxPerLine;
        for (int i = nFromIndex; i < nToIndex; ++i)
        {
            // Indices past the data end are skipped, so a window near the end holds fewer items.
            if (i >= dataCount)
                continue;
            // 已经存在了
            if (isExistDataByDataIndex(i))
                continue;

            createItem(i);
        }
    }

    // 增加一行
    // dataindex = dataCount 时，增加到尾部
    public void AddItem(int dataIndex)
    {
        if (dataIndex < 0 || dataIndex > dataCount)
            return;

        bool isInLastLine = false;
        // This tests against the old count. It is true when some live item shows the current last
        // data index, meaning the list end is within the created items.
        for (int i = listItem.Count - 1; i >= 0; --i)
        {
            UIWarpContentItemQiQiu item = listItem[i];
            if (item.Index >= dataCount - 1)
            {
                isInLastLine = true;
                break;
            }
        }

        setDataCount(dataCount + 1);

        if (isInLastLine)
        {
            // Items at or after the insertion point move up one index, and the refill then creates
            // the freed index. Example: items 3..8 with count 9, inserting at 5: items 5..8 become
            // 6..9, then index 5 is created.
            for (int i = 0; i < listItem.Count; ++i)
            {
                UIWarpContentItemQiQiu item = listItem[i];
                int _index = item.Index;
                if (_index >= dataIndex)
                    item.Index = _index + 1;
            }

            setUpdateRectItem(getCurScrollPerLineIndex());
        }
        else
        {
            for (int i = 0; i < listItem.Count; ++i)
            {
                UIWarpContentItemQiQiu item = listItem[i];
                int _index = item.Index;
                if (_index >= dataIndex)
                    item.Index = _index;
            }
        }
    }

    // 删除一行数据
    // index == dataCount - 1 时，移除尾行
    public void DelItem(int dataIndex)
    {
        // Only existing indices, 0 to dataCount-1, can be deleted.
        if (dataIndex < 0 || dataIndex >= dataCount)
            return;

        // This is measured before the count drops. When items already cover every entry, the
        // removed item is destroyed; otherwise it gets Index -1 and is queued for reuse.
        bool isDestroyItem = (listItem.Count >= dataCount);

        setDataCount(dataCount - 1);

        // The loop runs backwards because matching items are removed from listItem during it.
        // Items above the deleted index shift down by one, and the refill after the loop creates
        // any index newly inside the window.
        for (int i = listItem.Count - 1; i >= 0; --i)
        {
            UIWarpContentItemQiQiu item = listItem[i];
            int _index = item.Index;

            // 删除
            if (_index == dataIndex)
            {
                listItem.Remove(item);
                if (isDestroyItem)
                {
                    Destroy(item.gameObject);
                }
                else
                {
                    item.Index = -1;
                    unUseItem.Enqueue(item);
                }
            }
            // 减位置
            if (_index > dataIndex)
                item.Index = _index - 1;
        }

        setUpdateRectItem(getCurScrollPerLineIndex());
    }

    public Vector3 getLocalPositionByIndex(int index)
    {
        float fX = 0.0f;
        float fY = 0.0f;
        float fZ = 0.0f;

        // Integer division picks the line and the remainder picks the slot within it. Example:
        // Vertical, maxPerLine 3, 200-wide and 200-high cells, spacing 10: index 7 is column 1,
        // row 2, giving (210, -420, 0). Horizontal swaps the roles, so lines advance along x and
        // slots go down along y.
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                {
                    fX = index / maxPerLine * (cellWidth + cellWidthSpace);
                    fY = -(index % maxPerLine) * (cellHeight + cellHeightSpace);
                }
                break;
            case Arrangement.Vertical:
                {
                    fX = (index % maxPerLine) * (cellWidth + cellWidthSpace);
                    fY = -(index / maxPerLine) * (cellHeight + cellHeightSpace);
                }
                break;
        }

        return new Vector3(fX, fY, fZ);
    }

    void createItem(int dataIndex)
    {
        UIWarpContentItemQiQiu item = null;

        // 缓存列表的 item 直接用
        if (unUseItem.Count > 0)
        {
            item = unUseItem.Dequeue();
        }
        else
        {
            // When no queued item is available, a prefab instance is loaded and gets a fresh
            // UIWarpContentItemQiQiu component.
            item = addChild(content).AddComponent<UIWarpContentItemQiQiu>();
        }

        item.WarpContent = this;
        item.Index = dataIndex;
        // listItem is what the existence check, AddItem and DelItem search by Index.
        listItem.Add(item);
    }

    // 索引为dataIndex得数据项是否存在
    bool isExistDataByDataIndex(int dataIndex)
    {
        if (listItem == null || listItem.Count <= 0)
            return false;
        for (int i = 0; i < listItem.Count; ++i)
        {
            if (listItem[i].Index == dataIndex)
                return true;
        }
        return false;
    }

    // 获取当前显示的第一列索引位置
    int getCurScrollPerLineIndex()
    {
        // The scrolled distance along the arranged axis is divided by one cell plus spacing, then
        // floored. With 200-high cells, spacing 10 and anchored y 650, the first visible line is
        // 3. Abs makes either scroll sign work.
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                {
                    Vector2 vt2Pos = content.anchoredPosition;
                    return Mathf.FloorToInt(Mathf.Abs(vt2Pos.x) / (cellWidth + cellWidthSpace));
                }
            case Arrangement.Vertical:
                {
                    return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.y) / (cellHeight + cellHeightSpace));
                }
        }

        return 0;
    }

    // 设置 content 内容容器的 sizeDelta
    public void setUpdateContentSize()
    {
        // The line count rounds up so a partial last line still gets room. For example, 10 items
        // at 3 per line give 4 lines, and with 200-high cells and 10 spacing the vertical height
        // is 4×200 + 3×10 = 830.
        int nContentSize = Mathf.CeilToInt(1.0f * dataCount / maxPerLine);

        switch (arrangement)
        {
            case Arrangement.Horizontal:
                {
                    // Only the size along the arranged axis changes. The other axis keeps its
                    // current value.
                    content.sizeDelta = new Vector2(cellWidth * nContentSize + cellWidthSpace * (nContentSize - 1), content.sizeDelta.y);
                    break;
                }
            case Arrangement.Vertical:
                {
                    content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight * nContentSize + cellHeightSpace * (nContentSize - 1));
                    break;
                }
        }

    }

    GameObject addChild(Transform parent)
    {
        if (parent == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild( parent = null)");
            return null;
        }

        // The prefab is loaded from source and sourceType, which only the three-argument Init
        // sets.
        GameObject goChild = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(source, sourceType, itemName,false);
        if (goChild == null)
        {
            Debug.LogError("异常。UIWarpContent.cs addChild( goChild = null)");
            return null;
        }

        // 设置父类
        goChild.layer = parent.gameObject.layer;
        // Passing true keeps the child's world position rather than its local position while
        // reparenting.
        goChild.transform.SetParent(parent, true);

        return goChild;
    }

    /// <summary>
    /// References are dropped and both lists emptied, but item GameObjects are not destroyed here.
    /// </summary>
    void OnDestroy()
    {
        scrollRect = null;
        content = null;
        onInitializeItem = null;
        listItem.Clear();
        unUseItem.Clear();
        listItem = null;
        unUseItem = null;
    }

}
