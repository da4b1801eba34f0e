/*
 * Lays out item prefabs as a scrolling grid inside a ScrollRect's content and creates items only
 * for the lines near the scroll position. Init sizes the content from the data count, hooks the
 * ScrollRect's value-changed event and creates the first viewCount lines. Each scroll that reaches
 * a new line index then creates any items missing from that window. Items are matched by the data
 * index stored on them in listItem, and curScrollPerLineIndex records the last line handled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 循环列表: 只生成可见的几行 item(预制体上挂 UIWarpContentItem 的子类), 滚动时按行补上新的 item
/// </summary>
[DisallowMultipleComponent]
public class UIWarpContent : MonoBehaviour
{
    public delegate void OnInitializeItem(UIWarpContentItem item, int dataIndex);

    public OnInitializeItem         onInitializeItem;

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }
    /// <summary>
    /// Horizontal makes each line a column that advances right, with maxPerLine cells stacked
    /// downward; Vertical makes each line a row that advances down, with maxPerLine cells across.
    /// </summary>
    public Arrangement              arrangement;
    [Range(1, 50)]
    public int                      maxPerLine                  = 1;
    public float                    cellWidth                   = 200f;
    public float                    cellHeight                  = 200f;
    [Range(0f, 50f)]
    public float                    cellWidthSpace              = 0f;
    [Range(0f, 50f)]
    public float                    cellHeightSpace             = 0f;
    /// <summary>
    /// Number of lines, counted from the current line, whose items get created.
    /// </summary>
    [Range(0, 30)]
    public int                      viewCount               = 5;

    public ScrollRect               scrollRect;
    public RectTransform            content;

    private string                  itemName;
    private int                     dataCount;
    /// <summary>
    /// -1 matches no line index, so it marks that no window has been built yet.
    /// </summary>
    private int                     curScrollPerLineIndex       = -1;
    private List<UIWarpContentItem> listItem                    = new List<UIWarpContentItem>();
    private ResourceSource          source;
    private string                  sourceType;

    public void Init(string _itemName, int dataCount, ResourceSource _source, string _sourceType)
    {
        if (scrollRect == null || content == null)
        {
            Debug.LogError("异常:请检测<" + gameObject.name + ">对象上UIWarpContent对应ScrollRect、Content 是否存在值...." + scrollRect + " _" + content + "_");
            return;
        }
        // Returns before storing anything, so the previous item name, source and listener stay in
        // place.
        if (dataCount <= 0)
        {
            return;
        }

        this.itemName = _itemName;
        this.source = _source;
        this.sourceType = _sourceType;

        setDataCount(dataCount);
        // Removes every listener on the event, not only this one, so repeated Init calls don't
        // stack handlers.
        scrollRect.onValueChanged.RemoveAllListeners();
        scrollRect.onValueChanged.AddListener(onValueChanged);
        // Forgets earlier items without destroying them, so every index in the first window gets a
        // new item.
        listItem.Clear();
        setUpdateRectItem(0);
    }

    private void setDataCount(int count)
    {
        // An unchanged count keeps the current content size, even if the cell sizes have changed
        // since.
        if (dataCount == count)
        {
            return;
        }
        dataCount = count;

        setUpdateContentSize();
    }

    private void onValueChanged(Vector2 vt2)
    {
        int scrollPerLineIndex = getCurScrollPerLineIndex();
        if (scrollPerLineIndex == curScrollPerLineIndex)
        {
            return;
        }
        setUpdateRectItem(scrollPerLineIndex);
    }

    /// <summary>按当前滚动位置更新 item</summary>
    public void UpdateRectItem()
    {
        setUpdateRectItem(getCurScrollPerLineIndex());
    }

    private void setUpdateRectItem(int scrollPerLineIndex)
    {
        if (scrollPerLineIndex < 0)
        {
            return;
        }

        curScrollPerLineIndex = scrollPerLineIndex;
        int start_index = curScrollPerLineIndex * maxPerLine;
        int end_index = (curScrollPerLineIndex + viewCount) * maxPerLine;

        for (int i = start_index; i < end_index && i < dataCount; i++)
        {
            // Skips indices that already have an item, found by a linear search of listItem.
            if (isExistDataByDataIndex(i))
            {
                continue;
            }

            createItem(i);
        }
    }

    /// <summary>
    /// 第 index 个 item 的位置
    /// </summary>
    public Vector3 getLocalPositionByIndex(int index)
    {
        float x = 0f;
        float y = 0f;
        // Example, Vertical with maxPerLine 3 and 200 cells spaced 10: index 7 sits at x 210, y
        // -420, and y is negative because lines go downward.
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
        return new Vector3(x, y, 0f);
    }

    private void createItem(int dataIndex)
    {
        // Needs SingletonBehaviour<ResourceManager>.Instance to be set, which happens in that
        // component's Awake.
        GameObject go = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(source, sourceType, itemName, false);
        if (go == null)
        {
            Debug.LogError("异常。UIWarpContent.cs createItem( " + itemName + " = null)");
            return;
        }
        go.layer = content.gameObject.layer;
        // Keeps the world position; this method sets no local position for the item.
        go.transform.SetParent(content, true);

        // The prefab must carry a UIWarpContentItem, or the next line throws.
        UIWarpContentItem item = go.GetComponent<UIWarpContentItem>();
        item.WarpContent = this;
        item.Index = dataIndex;
        listItem.Add(item);
    }

    private bool isExistDataByDataIndex(int dataIndex)
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].Index == dataIndex)
                return true;
        }
        return false;
    }

    private int getCurScrollPerLineIndex()
    {
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.x) / (cellWidth + cellWidthSpace));
            case Arrangement.Vertical:
                return Mathf.FloorToInt(Mathf.Abs(content.anchoredPosition.y) / (cellHeight + cellHeightSpace));
            default:
                return 0;
        }
    }

    private void setUpdateContentSize()
    {
        // Example: 10 items at 3 per line give ceil(3.33) = 4 lines, so the Vertical height is
        // 200*4 + 10*3 = 830 while the other axis keeps its size.
        int line = Mathf.CeilToInt((float)dataCount / (float)maxPerLine);
        switch (arrangement)
        {
            case Arrangement.Horizontal:
                content.sizeDelta = new Vector2(cellWidth * line + cellWidthSpace * (line - 1), content.sizeDelta.y);
                break;
            case Arrangement.Vertical:
                content.sizeDelta = new Vector2(content.sizeDelta.x, cellHeight * line + cellHeightSpace * (line - 1));
                break;
        }
    }

    void OnDestroy()
    {
        // Drops the callback and item references; the item objects themselves are not destroyed
        // here.
        onInitializeItem = null;
        listItem.Clear();
    }
}
