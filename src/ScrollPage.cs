/*
 * Page-based positioning for a horizontal ScrollRect whose pages are the content's children.
 * OnButtonClick sets the horizontal normalized position and raises OnPageChanged when the page
 * differs from the last one. Setting isInitIndex makes the next Update jump to initIndex once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 横向翻页的滚动控件: 按页定位 ScrollRect 的内容, 页码变化时通知
/// </summary>
public class ScrollPage : MonoBehaviour
{
    /// <summary>
    /// 页码改变(总页数, 当前页)
    /// </summary>
    public Action<int, int> OnPageChanged;
    /// <summary>
    /// 初始化时定位到的页
    /// </summary>
    public int initIndex;
    public bool isInitIndex;

    private ScrollRect mRect;
    /// <summary>
    /// Starts at -1 so the first call always raises OnPageChanged, even for page 0.
    /// </summary>
    private int mCurrentPageIndex = -1;

    void Awake()
    {
        mRect = GetComponent<ScrollRect>();
    }

    void Update()
    {
        if (isInitIndex)
        {
            isInitIndex = false;
            OnButtonClick(initIndex);
        }
    }

    /// <summary>
    /// 翻到某一页
    /// </summary>
    public void OnButtonClick(int index)
    {
        int pageCount = mRect.content.childCount;
        // E.g. with 5 pages, index 2 gives 2/4 = 0.5; with one page or none the position stays at
        // 0, and the vertical position is kept.
        mRect.normalizedPosition = new Vector2(pageCount > 1 ? (float)index / (pageCount - 1) : 0, mRect.normalizedPosition.y);
        if (mCurrentPageIndex != index)
        {
            mCurrentPageIndex = index;
            if (OnPageChanged != null)
                OnPageChanged(pageCount, index);
        }
    }
}
