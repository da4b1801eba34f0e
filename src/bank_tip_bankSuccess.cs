/*
 * Success tip panel whose only button, okButton, closes it through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_tip_bankSuccess : SingletonBehaviour<Bank_tip_bankSuccess>
{
	[Header("okButton")]
	[SerializeField]
	public Button okButton;

	private void Start()
	{
		okButton.onClick.AddListener(Close);
	}

	private void Close()
	{
		UIManager.CloseUI(gameObject);
	}
}
