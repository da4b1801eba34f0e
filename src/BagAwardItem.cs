using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 带上奖励物品
/// </summary>
public class BagAwardItem : MonoBehaviour
{
    /// <summary>
    /// icon图标
    /// </summary>
    public Image iconImage;

    /// <summary>
    /// 名字
    /// </summary>
    public Text nameText;

    /// <summary>
    /// 数量背景
    /// </summary>
    public Image numBg;

	/// <summary>
	/// 设置信息
	/// </summary>
	/// <param name="goodsId">物品id</param>
	/// <param name="num">物品数量</param>
	public void SetData(string goodsId,int num) {
		Data_Bag _bag = BagLogic.mBagDict [goodsId];
		SetIcon (_bag.bag_icon);
		nameText.text = _bag.bag_name;

		if (num > 1) {
			numBg.gameObject.SetActive (true);
			numBg.GetComponentInChildren<Text> ().text = num.ToString();
		} else {
			numBg.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 设置背包物品icon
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
