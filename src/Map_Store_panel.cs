/*
 * Activity list panel whose exit button closes it; Exit is public so other panels can close it.
 */
using UnityEngine;
using UnityEngine.UI;

//活动列表界面
public class Map_Store_panel : SingletonBehaviour<Map_Store_panel>
{
    public Button exitButton;
    public Transform Content;
    public GameObject item;

    void Start()
    {
        exitButton.onClick.AddListener(Exit);
    }

    public void Exit()
    {
        UIManager.CloseUI(gameObject);
    }
}
