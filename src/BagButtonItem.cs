using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 背包页面按钮
/// </summary>
public class BagButtonItem : MonoBehaviour
{
    /// <summary>
    /// 当前按钮索引
    /// </summary>
    public int currentPageButton;

    // Use this for initialization
    public void Start()
    {
		GetComponent<Button> ().onClick.AddListener (PageButton);
    }

    /// <summary>
    /// 按钮事件
    /// </summary>
    public void PageButton()
    {
		transform.GetComponentInParent<ScrollPageMark> ().scrollPage.OnButtonClick (currentPageButton);
		InstanceBehaviour<BagLogic>.Instance.DeleteBagDetailUI ();

    }

	/// <summary>
	/// 横装滚动控件初始化位置
	/// </summary>
	/// <param name="page">Page.</param>
	public void InitPage(int page)
	{
		transform.GetComponentInParent<ScrollPageMark> ().scrollPage.initIndex = page;
		transform.GetComponentInParent<ScrollPageMark> ().scrollPage.isInitIndex = true;
	}
}
