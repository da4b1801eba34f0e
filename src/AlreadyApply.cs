/*
 * Dialog panel whose only action is closing itself: clicking the button hands this panel's game
 * object to UIManager.CloseUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlreadyApply : SingletonBehaviour<AlreadyApply>
{
    public Button button;
    public Text bankText;

    // Use this for initialization
    void Start()
    {
        button.onClick.AddListener(OKbutton);
    }

    private void OKbutton()
    {
        UIManager.CloseUI(this.gameObject);
    }

}
