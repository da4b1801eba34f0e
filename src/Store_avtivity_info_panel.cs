/*
 * Activity detail panel opened from the backpack. OK closes it and clicks the map's BaoXiang role
 * if one exists. Back only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

//背包界面查看活动详情界面
public class Store_avtivity_info_panel : SingletonBehaviour<Store_avtivity_info_panel>
{


    public Text describeinfo;
    public Text timeinfo;
    public Button okButton;
    public Button backButton;

    void Start()
    { 
        okButton.onClick.AddListener(goforCard);
        backButton.onClick.AddListener(backPanel);
    }

    void goforCard()
    {
        UIManager.CloseUI(gameObject);
        // If no such role is on the map, the panel still closes and nothing else happens.
        MapRole_BaoXiang role = SingletonBehaviour<MapRoleManager>.Instance.GetRole(typeof(MapRole_BaoXiang)) as MapRole_BaoXiang;
        if (role != null)
            role.OnClick();
    }

    void backPanel()
    {
        UIManager.CloseUI(gameObject);
    }




}
