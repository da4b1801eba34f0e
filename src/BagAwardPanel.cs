/*
 * Shows a popup of reward items. Open clears earlier entries, then loads one item prefab per entry
 * of the given data's parameter dictionary, parents it under goParentTrans and passes it the goods
 * id (key) and count (value). Close hides the panel by scaling it to zero, while the OK button
 * destroys the whole object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获取的物品奖励展示
/// </summary>
public class BagAwardPanel : InstanceUI<BagAwardPanel>
{
	/// <summary>
	/// 确定按钮
	/// </summary>
	public Button okButton;

	/// <summary>
	/// 父节点
	/// </summary>
	public Transform goParentTrans;

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void DoStart()
	{
		okButton.onClick.AddListener (OKButton);
	}

	/// <summary>
	/// 清空子对象
	/// </summary>
	public void DeleteAllChild()
	{
		// Destroy defers removal to the end of the frame, so childCount and GetChild(i) stay valid
		// for the whole loop.
		int childCount = goParentTrans.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			UnityEngine.Object.Destroy(goParentTrans.transform.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// 关闭
	/// </summary>
	private void OKButton()
	{
		Debug.Log ("OKButton");
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="data">Data.</param>
	public void Open(Data_Bag data)
	{
		// Scale one makes the panel visible again after Close set it to zero.
		DeleteAllChild ();
		foreach (KeyValuePair<string,int> kv in data.GetDictParame()) {
			GameObject _bagObj = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/bag/", "bagawarditem", false);
			_bagObj.transform.SetParent (goParentTrans);
			_bagObj.transform.localPosition = Vector3.zero;
			_bagObj.GetComponent<BagAwardItem> ().SetData (kv.Key, kv.Value);
			this.transform.localScale = Vector3.one;
		}
		this.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 关闭UI
	/// </summary>
	public void Close()
	{
		this.transform.localScale = Vector3.zero;
	}
}
