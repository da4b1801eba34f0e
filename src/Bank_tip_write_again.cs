/*
 * Tip panel with two choices: go-to-submit opens the full-screen bank_cardinterface UI on the top
 * layer and then closes this tip, while back only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_tip_write_again : SingletonBehaviour<Bank_tip_write_again>
{
	[Header("前往提交按钮")]
	public Button gotoButton;

	[Header("返回按钮")]
	public Button backButton;

	private void Start()
	{
		gotoButton.onClick.AddListener(goforCardInterface);
		backButton.onClick.AddListener(Close);
	}

	private void goforCardInterface()
	{
		// The card interface is opened before Close runs, so it is already on screen when this tip
		// is removed.
		SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_cardinterface", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
		Close();
	}

	private void Close()
	{
		UIManager.CloseUI(gameObject);
	}
}
