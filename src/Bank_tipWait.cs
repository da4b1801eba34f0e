/*
 * Tip panel whose OK button closes it through UIManager; Close is public so other code can dismiss
 * it as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_tipWait : SingletonBehaviour<Bank_tipWait>
{
    [Header("OKButton按钮")]
    [SerializeField]
    public Button okButton;

    private void Start()
    {
        okButton.onClick.AddListener(Close);
    }

    public void Close()
    {
        UIManager.CloseUI(gameObject);
    }
}
