/*
 * Warning panel, opened by CardInterface and GiftInfoPanel when name or phone validation fails,
 * whose only button closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_warnPanel : SingletonBehaviour<Bank_warnPanel>
{
    public Button exitButton;

    private void Start()
    {
        exitButton.onClick.AddListener(ExitWarnPanel);
    }

    private void ExitWarnPanel()
    {
        UIManager.CloseUI(gameObject);
    }
}
