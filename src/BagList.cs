/*
 * Fills the bag grid for one page type. ShowBagListByType closes any open detail popup and copies
 * the records of the matching backpack group from BagLogic.jsondataBag into listItem. It then
 * updates the count text and hands the count to UIWarpContentBag, which calls onInitializeItem to
 * bind each cell to a listItem entry by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包格子列表
/// </summary>
public class BagList : MonoBehaviour
{
	/// <summary>
	/// 格子父节点
	/// </summary>
	public Transform goParentTrans;
	
	/// <summary>
	/// warp脚本引用
	/// </summary>
    private UIWarpContentBag warpContent;
	
	/// <summary>
	/// 背包格子数据列表
	/// </summary>
    List<jsondata_backpack_data> listItem = new List<jsondata_backpack_data>();

	/// <summary>
	/// 格子类型
	/// </summary>
	public int pageType = 1;
	
	/// <summary>
	/// 背包文本显示
	/// </summary>
	public Text bagNumText;
	
	/// <summary>
	/// 增加背包条目
	/// </summary>
	/// <param name="_data">Data.</param>
	void AddItemToList(jsondata_backpack_data _data)
    {
		jsondata_backpack_data _backpackData = null;
		_backpackData = SetNumToBackpackData (_data.articleQy,_data);
		listItem.Add (_backpackData);

    }

	/// <summary>
	/// 按照数目分配
	/// </summary>
	/// <returns>The number to backpack data.</returns>
	/// <param name="backpackNum">Backpack number.</param>
	/// <param name="_data">Data.</param>
	jsondata_backpack_data SetNumToBackpackData(int backpackNum, jsondata_backpack_data _data)
	{
		// Builds a new record instead of reusing the source, so listItem entries are detached from
		// BagLogic.jsondataBag; quantity changes made there show only after the list is rebuilt.
		jsondata_backpack_data _backpackData = new jsondata_backpack_data ();
		_backpackData.articleid = _data.articleid;
		_backpackData.articleQy = backpackNum;
		_backpackData.time = _data.time;
		_backpackData.state = _data.state;
		_backpackData.id = _data.id;
		return _backpackData;
	}
	
	/// <summary>
	/// 显示背包格子
	/// </summary>
	public void ShowBagListByType()
	{
		DeleteAllChild ();
		InstanceBehaviour<BagLogic>.Instance.DeleteBagDetailUI ();
		jsondata_backpack _backpack = BagLogic.jsondataBag.GetBackpackByType (pageType.ToString());
		listItem.Clear ();
		if (_backpack != null) {
			List<jsondata_backpack_data> _listBackpack = _backpack.backpacklist;
			for (int i = 0; i < _listBackpack.Count; i++) {
				AddItemToList(_listBackpack[i]);
			}
			// Shows records over capacity, e.g. 3 records in a group with quantity 20 gives
			// "3/20".
			bagNumText.text = listItem.Count + "/" + _backpack.quantity;
		}
		else
		{
			bagNumText.text = string.Empty;
		}
		// With no records, the warp content is not re-initialised and the scale is left unchanged.
		if (listItem.Count > 0) {
			warpContent = gameObject.transform.GetComponentInChildren<UIWarpContentBag> ();
			warpContent.onInitializeItem = onInitializeItem;
			warpContent.Init (listItem.Count, ResourceSource.lobby, "prefab/bag/");
			warpContent.UpdateRectItem ();
			this.transform.localScale = Vector3.one;
		} 
    }

	/// <summary>
	/// 清空子对象
	/// </summary>
	public void DeleteAllChild()
	{
		int childCount = goParentTrans.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Destroy(goParentTrans.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// 初始化条目回调
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="dataIndex">Data index.</param>
	private void onInitializeItem(GameObject go, int dataIndex) 
	{
		// dataIndex must lie within listItem, whose length was passed to Init.
		go.GetComponent<BagItemItem>().SetBagData(listItem[dataIndex]);
	}
}
