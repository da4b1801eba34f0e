using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包格子条目
/// </summary>
public class BagItemItem : MonoBehaviour
{
	/// <summary>
	/// 详细按钮
	/// </summary>
	public Button detailButton;

	/// <summary>
	/// 图标
	/// </summary>
	public Image iconImage;

	/// <summary>
	/// 物品名字
	/// </summary>
	public Text itemName;

	/// <summary>
	/// 物品数量父节点
	/// </summary>
	public GameObject goItemNum;

	/// <summary>
	/// 标签父节点
	/// </summary>
	public GameObject[] goItemTags;

	/// <summary>
	/// 数据
	/// </summary>
	jsondata_backpack_data backpack_data;

	/// <summary>
	/// 条目数据
	/// </summary>
	Data_Bag dataBag;
	
	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
			detailButton.onClick.AddListener (DetailButton);
	}
	
	/// <summary>
	/// 打开详细界面
	/// </summary>
	void DetailButton()
	{
		print (transform.position);

		InstanceBehaviour<BagLogic>.Instance.OpenBagDetailUI(gameObject.transform, dataBag, backpack_data);

	}
	
	/// <summary>
	/// 设置背包物品信息
	/// </summary>
	public void SetBagData(jsondata_backpack_data _data)
	{
		gameObject.SetActive (true);
		backpack_data = _data;
		for (int i = 0; i < goItemTags.Length; i++) {
			goItemTags [i].SetActive (false);
		}
		goItemTags [backpack_data.state].SetActive (true);
		if (backpack_data.articleQy > 1) {
			goItemNum.SetActive (true);
			goItemNum.GetComponentInChildren<Text> ().text = backpack_data.articleQy.ToString();
		} else {
			goItemNum.SetActive (false);
		}

		dataBag = BagLogic.mBagDict [backpack_data.articleid];
		SetIcon (dataBag.bag_icon);
		itemName.text = dataBag.bag_name;
	}

	/// <summary>
	/// 设置icon
	/// </summary>
	/// <param name="textureName">Texture name.</param>
	void SetIcon(string textureName)
	{
		Texture2D _icon = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName, false);
		if (_icon != null)
		{
			iconImage.sprite = Sprite.Create(_icon, new Rect(0, 0, _icon.width, _icon.height) , new Vector2(0f, 0f));
		}
	}
 }
