/*
 * Shows the detail popup for one bag record and acts on it. Open stores the item config and the
 * record, fills the texts and shows the drop and use buttons. CalcUIHeight then shifts elements by
 * the description's extra height, and ShowBgImageByType stretches the frame for the popup's
 * corner. Drop asks for confirmation and use goes straight to the server; on success either one
 * refreshes the bag list, hides this popup and has BagLogic destroy it, while a network failure
 * offers a retry that resends the same request.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// 背包物品详细
/// </summary>
public class BagDetailPanel : MonoBehaviour
{
	/// <summary>
	/// 背包用界面配置数据
	/// </summary>
	Data_Bag bag;
	
	/// <summary>
	/// 丢弃按钮
	/// </summary>
	public Button dropButton;

	/// <summary>
	/// 使用按钮
	/// </summary>
	public Button useButton;

	/// <summary>
	/// 按钮背景框
	/// </summary>
    public Image buttonBg;

	/// <summary>
	/// 描述信息
	/// </summary>
	public Text itemDescText;
	
	/// <summary>
	/// Preferred height of the description; CalcUIHeight sets it and ShowBgImageByType reads it
	/// when sizing the frame.
	/// </summary>
	float descTextHeight = 0f;

	/// <summary>
	/// 使用时间信息
	/// </summary>
	public Text itemUsefulLifeText;

	/// <summary>
	/// 名字
	/// </summary>
	public Text itemName;
	
	/// <summary>
	/// 底框
	/// </summary>
    public Image descImage;

	/// <summary>
	/// 遮罩
	/// </summary>
    public Image maskImage;

	/// <summary>
	/// 背包数据
	/// </summary>
	jsondata_backpack_data backpack_data;

	/// <summary>
	/// 背包UI框
	/// </summary>
	public Image[] bgImages;

	/// <summary>
	/// 使用时间文本高度
	/// </summary>
	float itemUsefulLiftHeight;

	/// <summary>
	/// 使用时间文本下移时扣除的高度(描述首行的行高)
	/// </summary>
	float dropHeight;

	/// <summary>
	/// 行的高度
	/// </summary>
	int lineHeight;

	/// <summary>
	/// 按钮高度
	/// </summary>
	int buttonHeight = 0;
	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
		dropButton.onClick.AddListener (DropButton);
		useButton.onClick.AddListener (UseButton);
	}

	/// <summary>
	/// 使用
	/// </summary>
	void UseButton()
	{
		Message_Use();
	}

	/// <summary>
	/// 丢弃
	/// </summary>
	void DropButton()
	{
		// Only the confirm callback sends the discard request; cancelling just closes the notice.
		SingletonUI<NoticePanel>.Instance.Open ("物品丢弃以后无法找回" + System.Environment.NewLine + "是否继续?", () => {
			Message_SanUserArticleid();
		}, () => {
			SingletonUI<NoticePanel>.Instance.Close ();
		});
	}

	/// <summary>
	/// 丢弃物品
	/// </summary>
	void Message_SanUserArticleid()
	{
		// Sends the record's full quantity, so the whole stack is discarded, not one unit.
		SingletonUI<LoadingPanel>.Instance.Open (string.Empty, 0.5f);
		SingletonBehaviour<MessageManager>.Instance.HttpSend ("/game/sanUserArticleid?customerId;itemid;quantity",
			MessageSanOK, MessageSanError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, backpack_data.id, backpack_data.articleQy);
	}

	/// <summary>
	/// 丢弃OK
	/// </summary>
	/// <param name="respond">Respond.</param>
	void MessageSanOK(HttpRespondData respond)
	{
		SingletonUI<LoadingPanel>.Instance.Close ();
		string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
		Debug.Log ("data" + data);
		jsondata_result _result = JsonUtility.FromJson<jsondata_result> (data);
		// The reply is DES-decrypted before parsing; a flag of "1" counts as success, and any
		// other value shows the server's message.
		if (_result.flag == "1") {
			InstanceUI<BagPanel>.Instance.Message_BagList ();
			this.Close();

			// DeleteBagDetailUI destroys this popup's own object; Unity defers the destroy to the
			// end of the frame, so the rest of this method still runs.
			InstanceBehaviour<BagLogic>.Instance.DeleteBagDetailUI();

		} else {
			SingletonUI<NoticePanel>.Instance.Open (_result.msg, () => {
				SingletonUI<NoticePanel>.Instance.Close ();
			});
		}
	}

	/// <summary>
	/// 丢弃ERROR
	/// </summary>
	/// <param name="respond">Respond.</param>
	void MessageSanError(HttpRespondData respond)
	{
		SingletonUI<LoadingPanel>.Instance.Close ();
		// The retry callback resends the discard using the record still held in backpack_data.
		SingletonUI<NoticePanel>.Instance.Open ("网络异常,请检查网络,重试!", () =>
			{
				Message_SanUserArticleid ();
			});
	}

	/// <summary>
	/// 使用物品
	/// </summary>
	public void Message_Use()
	{
		SingletonUI<LoadingPanel>.Instance.Open (string.Empty, 0f);
		// Sends the customer id, the record id and the current longitude and latitude from
		// LocationManager.
		SingletonBehaviour<MessageManager>.Instance.HttpSend ("/util/useArticle?customerId;pId;longitude;latitude;deviceID",
			MessageUseOK, MessageUseError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, backpack_data.id,
			       LocationManager.gLocation.longitude, LocationManager.gLocation.latitude);
	}

	/// <summary>
	/// 使用OK
	/// </summary>
	/// <param name="respond">Respond.</param>
	void MessageUseOK(HttpRespondData respond)
	{
		SingletonUI<LoadingPanel>.Instance.Close ();
		string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
		Debug.Log ("data" + data);
		jsondata_result _result = JsonUtility.FromJson<jsondata_result> (data);
		if (_result.flag == "1") {
			InstanceUI<BagPanel>.Instance.Message_BagList();
			this.Close();
			InstanceBehaviour<BagLogic>.Instance.DeleteBagDetailUI();
			// Because the destroy is deferred, the page for the server's result is still opened
			// after BagLogic destroys this popup.
			SingletonBehaviour<WebManager>.Instance.Open( _result.result ,true);

		} else {
			SingletonUI<NoticePanel>.Instance.Open (_result.msg, () => {
				SingletonUI<NoticePanel>.Instance.Close ();
			});
		}
	}

	/// <summary>
	/// 获得按钮实际高度
	/// </summary>
	/// <returns>The button height.</returns>
	public int GetButtonHeight()
	{
		// Returns 0 whenever either button is visible; only when both are hidden does it return
		// the use button image's preferred height, which ShowBgImageByType subtracts from the
		// frame height.
		if (useButton.gameObject.activeSelf || dropButton.gameObject.activeSelf) {
			buttonHeight = 0;
		} else {
			buttonHeight = (int)useButton.GetComponent<Image> ().preferredHeight;
		}
		return buttonHeight;
	}

	/// <summary>
	/// 使用ERROR
	/// </summary>
	/// <param name="respond">Respond.</param>
	void MessageUseError(HttpRespondData respond)
	{
		SingletonUI<LoadingPanel>.Instance.Close ();
		SingletonUI<NoticePanel>.Instance.Open ("网络异常,请检查网络,重试!", () =>
			{
				Message_Use ();
			});
	}

	/// <summary>
	/// 清除文本
	/// </summary>
	void ClearText()
	{
		itemDescText.text = string.Empty;
		itemUsefulLifeText.text = string.Empty;
		
		itemName.text = string.Empty;
	}

	/// <summary>
	/// 显示文本
	/// </summary>
	/// <param name="strDesc">String desc.</param>
	/// <param name="strUsefulLift">String useful lift.</param>
	void ShowText(string strDesc, string strUsefulLift, string strName)
	{
		itemName.text = strName;
		itemDescText.text = strDesc;
		itemUsefulLifeText.text = strUsefulLift;
	}

	/// <summary>
	/// 隐藏所有背景
	/// </summary>
	void HideBg()
	{
		for (int i = 0; i < bgImages.Length; i++) 
		{
			bgImages[i].gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// 展示背景根据类型
	/// </summary>
	/// <param name="uiType">String type.</param>
	void ShowBgImageByType(string uiType)
	{
		// Hides all four frames first so at most one shows, and an unrecognised type leaves none
		// visible. bgImages needs four entries, in the order leftup, rightup, leftbottom,
		// rightbottom.
		HideBg();
		switch (uiType) 
		{
		// Each case makes its frame taller by descTextHeight - lineHeight + itemUsefulLiftHeight -
		// GetButtonHeight(), e.g. 72 - 24 + 30 - 0 = 78.
		case "leftup":
			bgImages[0].gameObject.SetActive(true);
			bgImages[0].GetComponent<RectTransform>().sizeDelta = new Vector2(bgImages[0].GetComponent<RectTransform>().sizeDelta.x,
				bgImages[0].GetComponent<RectTransform>().sizeDelta.y + descTextHeight - lineHeight + itemUsefulLiftHeight - GetButtonHeight());
			break;
		case "rightup":
			bgImages[1].gameObject.SetActive(true);
			bgImages[1].GetComponent<RectTransform>().sizeDelta = new Vector2(bgImages[1].GetComponent<RectTransform>().sizeDelta.x,
				bgImages[1].GetComponent<RectTransform>().sizeDelta.y + descTextHeight - lineHeight + itemUsefulLiftHeight - GetButtonHeight());
			break;
		case "leftbottom":
			bgImages[2].gameObject.SetActive(true);
			bgImages[2].GetComponent<RectTransform>().sizeDelta = new Vector2(bgImages[2].GetComponent<RectTransform>().sizeDelta.x,
				bgImages[2].GetComponent<RectTransform>().sizeDelta.y + descTextHeight - lineHeight + itemUsefulLiftHeight - GetButtonHeight());
			// Bottom types lift the whole popup by the frame's new height plus 165, e.g. a frame
			// 300 high raises it by 465.
			this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.gameObject.GetComponent<RectTransform>().anchoredPosition.x,
				this.gameObject.GetComponent<RectTransform>().anchoredPosition.y + bgImages[2].GetComponent<RectTransform>().sizeDelta.y + 165);
			break;
		case "rightbottom":
			bgImages[3].gameObject.SetActive(true);
			bgImages[3].GetComponent<RectTransform>().sizeDelta = new Vector2(bgImages[3].GetComponent<RectTransform>().sizeDelta.x,
				bgImages[3].GetComponent<RectTransform>().sizeDelta.y  + descTextHeight - lineHeight + itemUsefulLiftHeight - GetButtonHeight());
			
			this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.gameObject.GetComponent<RectTransform>().anchoredPosition.x,
				this.gameObject.GetComponent<RectTransform>().anchoredPosition.y + bgImages[3].GetComponent<RectTransform>().sizeDelta.y + 165);
			break;
		}
		
	}

	/// <summary>
	/// 打开详细界面
	/// </summary>
	/// <param name="uiType">左上角 leftup  右上角 rightup  左下角 leftbottom  右下角 rightbottom.</param>
	/// <param name="_bag">背包用界面配置数据</param>
	/// <param name="data">背包数据.</param>
	public void Open(string uiType,Data_Bag _bag, jsondata_backpack_data data)
	{
		this.gameObject.SetActive (true);
		
		bag = _bag;
		backpack_data = data;
		// Texts are set before any height is read, because preferredHeight and CalcUIHeight
		// measure the text that is assigned here.
		ShowText(bag.bag_desc, backpack_data.time, bag.bag_name);
		dropButton.gameObject.SetActive (bag.bag_isDrop == "1");
		// An empty time string adds no height to the layout.
		itemUsefulLiftHeight = !string.IsNullOrEmpty (itemUsefulLifeText.text) ? itemUsefulLifeText.preferredHeight : 0;
		CalcUIHeight ();
		// The use button needs the config to allow use in the bag and a record state below 2. It
		// is set after CalcUIHeight but before ShowBgImageByType, whose GetButtonHeight reads it.
		bool usable = bag.CanUseInBag () && backpack_data.state < 2;
		useButton.gameObject.SetActive (usable);
		ShowBgImageByType (uiType);
		this.transform.localScale = Vector3.one;
		
	}

	/// <summary>
	/// 计算UI高度
	/// </summary>
	void CalcUIHeight()
	{
		// Every adjustment below adds to an element's current size or position, so it relies on
		// the prefab's starting layout; BagLogic supplies that by creating a new popup for each
		// open.
		descTextHeight = itemDescText.preferredHeight;
		lineHeight = itemDescText.fontSize;
		dropHeight = lineHeight;

		// More than one line, e.g. preferred height 72 with font size 24 (ratio 3): the time text
		// moves down by the extra 48, the mask and the description frame grow by 48, the frame
		// moves down 24, and the button frame moves down 48 plus the time text height. With one
		// line, e.g. 24 and 24, only the last two moves happen, and the button frame moves down by
		// just the time text height.
		if (descTextHeight / lineHeight > 1) {
			//重新定位文字位置
			itemUsefulLifeText.GetComponent<RectTransform> ().anchoredPosition = 
				new Vector2 (itemUsefulLifeText.GetComponent<RectTransform> ().anchoredPosition.x,
			                                         itemUsefulLifeText.GetComponent<RectTransform> ().anchoredPosition.y - descTextHeight + dropHeight);


			//设定遮罩大小
			maskImage.GetComponent<RectTransform>().sizeDelta = new Vector2(
				maskImage.GetComponent<RectTransform>().sizeDelta.x,
				maskImage.GetComponent<RectTransform>().sizeDelta.y + descTextHeight - lineHeight);

			
			//底部背景大小
			descImage.GetComponent<RectTransform>().sizeDelta = new Vector2(
				descImage.GetComponent<RectTransform>().sizeDelta.x,
				descImage.GetComponent<RectTransform>().sizeDelta.y + descTextHeight - lineHeight);
			//底部背景位置
			descImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(
			     descImage.GetComponent<RectTransform>().anchoredPosition.x,
				 descImage.GetComponent<RectTransform>().anchoredPosition.y - lineHeight);


			//按钮背景位置
			buttonBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(
			     buttonBg.GetComponent<RectTransform>().anchoredPosition.x,
				 buttonBg.GetComponent<RectTransform>().anchoredPosition.y - descTextHeight + lineHeight - itemUsefulLiftHeight);
		}
		else
		{
			//底部背景位置
			descImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(
				descImage.GetComponent<RectTransform>().anchoredPosition.x,
				descImage.GetComponent<RectTransform>().anchoredPosition.y - lineHeight);

			//按钮背景位置
			buttonBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(
				buttonBg.GetComponent<RectTransform>().anchoredPosition.x,
				buttonBg.GetComponent<RectTransform>().anchoredPosition.y - descTextHeight + lineHeight - itemUsefulLiftHeight);
		}
	}

	/// <summary>
	/// 界面关闭
	/// </summary>
	void Close()
	{
		// Clearing the texts and scaling to zero hides the popup without destroying it.
		ClearText();
		this.transform.localScale = Vector3.zero;
	}
}
