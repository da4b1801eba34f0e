/*
 * Holds the bag's shared state and windows: the static item config dictionary loaded by Init and
 * the static server bag data in jsondataBag, both read by the grid and item views. It creates the
 * bag panel once and reuses it, but rebuilds the detail popup on every open and places it beside
 * the clicked cell. The remaining methods search or edit jsondataBag in place, matching records by
 * article id within backpack groups.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 背包逻辑
/// </summary>
public class BagLogic : InstanceBehaviour<BagLogic>
{
    /// <summary>
    /// 背包数据的更新方式(UpdateBackpackData 的 type: 1 丢弃, 其他添加)
    /// </summary>
    public class FillType
    {
        public const int ServerOk = 2;
    }

    /// <summary>
    /// 背包环境
    /// </summary>
    private GameObject goBag;

    /// <summary>
    /// 背包物品详细环境
    /// </summary>
    private GameObject goBagDetail;

	/// <summary>
	/// 背包数据
	/// </summary>
	public static Dictionary<string, Data_Bag> mBagDict;
	
	/// <summary>
	/// jsondata
	/// </summary>
	public static jsondata_bag jsondataBag;

	/// <summary>
	/// 初始化背包格子数据
	/// </summary>
	public void Init()
	{
		// Loads the config only on the first call. The dictionary is static and shared, and it
		// must be loaded before any cell or award item indexes it.
		if (mBagDict == null) 
		{
			mBagDict = Singleton<ConfigManager>.Instance.GetConfigData<string, Data_Bag>("item");
		}
	}

	/// <summary>
	/// 打开背包界面
	/// </summary>
	public void OpenBagUI()
	{
		// The panel is loaded and registered only while no reference is held; DeleteBagUI clears
		// the reference, so the next open loads it again.
		if (goBag == null) 
		{
			goBag = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/bag/", "bagpanel", false);
			goBag.transform.localPosition = Vector3.zero;
			SingletonBehaviour<UIManager>.Instance.AddUI (goBag, Anchor.Center_Center, UILayer.Top);
		}
		InstanceUI<BagPanel>.Instance.Open();
	}

	/// <summary>
	/// 删除背包页面
	/// </summary>
	public void DeleteBagUI()
	{
		if (goBag != null) 
		{
			UIManager.CloseUI(goBag);
			goBag = null;
		}
	}
	
	/// <summary>
	/// 打开背包物品详细界面
	/// </summary>
	/// <param name="trnas">所点击格子的位置</param>
	public void OpenBagDetailUI(Transform trnas, Data_Bag bag, jsondata_backpack_data data)
	{
		print ("data=" + data);
		// Destroying any earlier popup leaves goBagDetail null, so the block below runs on every
		// call and each open starts from a fresh instance.
		this.DeleteBagDetailUI ();
		string _uiType = string.Empty;
		if (goBagDetail == null) 
		{
			goBagDetail = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/bag/", "bagdetailpanel", false);
			// A temporary child of the clicked cell turns a local offset from the cell into a
			// world position for the popup. It is destroyed once that position has been copied.
			GameObject _tmpObj = new GameObject();
			_tmpObj.transform.SetParent(trnas);

			goBagDetail.transform.SetParent(InstanceUI<BagPanel>.Instance.gameObject.transform);
			Vector3 _tmpLocalPos = trnas.localPosition;
			// Cells left of local x 360 get offset (190, -350), others (-40, -350); a world y
			// under 760 makes the type bottom, otherwise up. For example, x 100 and y 500 give
			// leftbottom.
			if (_tmpLocalPos.x < 360)
			{
				_tmpObj.transform.localPosition = new Vector3(190, -350, 0);
				goBagDetail.transform.position = _tmpObj.transform.position;
				_uiType = "left";
					Vector3 _tmpPos = trnas.position;
					if (_tmpPos.y < 760) {
							_uiType = _uiType + "bottom";
					} else {
							_uiType = _uiType + "up";
					}
			}
			else
			{
                _tmpObj.transform.localPosition = new Vector3(-40, -350, 0);
                goBagDetail.transform.position = _tmpObj.transform.position;
				_uiType = "right";
				if (trnas.position.y < 760)
				{
					_uiType = _uiType + "bottom";
				}
				else
				{
					_uiType = _uiType + "up";
				}
			}
			Destroy(_tmpObj);
		}
        goBagDetail.GetComponent<BagDetailPanel>().Open(_uiType, bag, data);
	}
	
	/// <summary>
	/// 删除背包物品详细界面
	/// </summary>
	public void DeleteBagDetailUI()
	{
		if (goBagDetail != null) 
		{
			UnityEngine.Object.Destroy(goBagDetail);
			goBagDetail = null;
		}
	}

	/// <summary>
	/// 根据Id获取数据
	/// </summary>
	/// <returns>The by identifier.</returns>
	/// <param name="id">Identifier.</param>
	public jsondata_backpack_data GetDataById(string id)
	{
		// Returns the first record with the article id across all groups, or null if none matches.
		int backpackTypeCount = jsondataBag.result.Count;
		for (int i = 0; i < backpackTypeCount; i++) 
		{
			int backpacklistCount = jsondataBag.result[i].backpacklist.Count;
			for (int j = 0; j < backpacklistCount; j++) 
			{
				if (jsondataBag.result[i].backpacklist[j].articleid == id)
				{
					return jsondataBag.result[i].backpacklist[j];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 更新物品背包达到使用效果
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	public void UpdateBallList(string type, string id)
	{
		int backpackTypeCount = jsondataBag.result.Count;
		for (int i = 0; i < backpackTypeCount; i++) 
		{
			if (type == jsondataBag.result[i].backpackType)
			{
				int backpacklistCount = jsondataBag.result[i].backpacklist.Count;
				for (int j = 0; j < backpacklistCount; j++) 
				{
					if (jsondataBag.result[i].backpacklist[j].articleid == id)
					{
							// Takes one unit from the first matching record that has stock and
							// drops the record at zero. Returning right after RemoveAt keeps the
							// cached count from indexing past the shortened list.
							if (jsondataBag.result[i].backpacklist[j].articleQy > 0) {
									jsondataBag.result[i].backpacklist[j].articleQy = jsondataBag.result [i].backpacklist [j].articleQy - 1;
									if (jsondataBag.result [i].backpacklist [j].articleQy <= 0) {
											jsondataBag.result [i].backpacklist.RemoveAt (j);
							}
							return;
					}
				}
				}
			}
		}
	}

	/// <summary>
	/// 判断物品背包是否为空
	/// </summary>
	/// <returns><c>true</c>, if list was checked, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	public bool CheckBackpackList(string type)
	{
		int backpackTypeCount = jsondataBag.result.Count;
		for (int i = 0; i < backpackTypeCount; i++) 
		{
			if (type == jsondataBag.result[i].backpackType)
			{
				if (jsondataBag.result[i].backpacklist.Count > 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 更新背包数据
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="num">Number.</param>
	public void UpdateBackpackData(int type, string id, int num)
	{
		//丢弃
		if (type == 1) {		
	// Discard: subtracts num from the first record with the id in any group, e.g. 5 - 2 leaves 3,
	// and removes the record at zero or below.
	int backpackTypeCount = jsondataBag.result.Count;
	for (int i = 0; i < backpackTypeCount; i++) 
	{
	int backpacklistCount = jsondataBag.result[i].backpacklist.Count;
	for (int j = 0; j < backpacklistCount; j++) 
	{
	if (jsondataBag.result[i].backpacklist[j].articleid == id)
	{
	jsondataBag.result[i].backpacklist[j].articleQy = jsondataBag.result[i].backpacklist[j].articleQy - num;
	if ( jsondataBag.result[i].backpacklist[j].articleQy <= 0)
	{
	jsondataBag.result[i].backpacklist.RemoveAt(j);
	}
	return;
	}
	}
	}
	}
		//添加
		else
		{
			int backpackTypeCount = jsondataBag.result.Count;
			for (int i = 0; i < backpackTypeCount; i++) 
			{
				int backpacklistCount = jsondataBag.result[i].backpacklist.Count;
				for (int j = 0; j < backpacklistCount; j++) 
				{
					if (jsondataBag.result[i].backpacklist[j].articleid == id)
					{
						jsondataBag.result[i].backpacklist[j].articleQy = jsondataBag.result[i].backpacklist[j].articleQy + num;
						return;
					}
				}
			}

			// No record matched, so a new one holding only the id and count goes into the group
			// for the item's configured bag type, and that group is created if absent. The id must
			// be a key of mBagDict, or the lookup throws.
			jsondata_backpack_data _data = new jsondata_backpack_data();
			_data.articleid = id;
			_data.articleQy = num;
			jsondata_backpack _backpack = jsondataBag.GetBackpackByType (BagLogic.mBagDict[id].bag_type);
			if (_backpack == null) {
				_backpack = new jsondata_backpack ();
				_backpack.backpackType = BagLogic.mBagDict[id].bag_type;
				_backpack.backpacklist = new List<jsondata_backpack_data> ();
				jsondataBag.result.Add (_backpack);
			}
			_backpack.backpacklist.Add(_data);
		}
	}
}
