/*
 * One row in the activity list. It shows the distance to the activity or an in-area note, plus the
 * activity's icon. Clicking the row opens the detail panel named by the config, or a default one,
 * fills it with this row's data and closes the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 主界面的 活动UI中的展示的一条活动简略信息
/// </summary>
public class map_window_activity_item : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// 当前活动引导点距离玩家的 距离
    /// </summary>
    public Text distanceText;
    /// <summary>
    /// 活动展示图片
    /// </summary>
    public Image pic;

    int activtyId;//活动ID
    ConfigData_Activity activityData;//当前项所包含的活动数据

    /// <summary>
    /// NotInAreaTip is a format string, and {0} receives the rounded distance in metres.
    /// </summary>
    public string NotInAreaTip = "距离活动区域：{0}米";
    public string InAreaTip = "在活动范围中";

    public void InitData(ConfigData_Activity data)
    {
        activityData = data;
        activtyId = data.id;

        // The distance is rounded first. 1.4 rounds to 1 and shows the in-area text, while 1.6
        // rounds to 2 and shows the distance text with 2.
        int distance = Mathf.RoundToInt(data.distance);
        if (distance > 1)
        {
            distanceText.text = string.Format(NotInAreaTip, distance);
        }
        else
        {
            distanceText.text = InAreaTip;
        }

        Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", activityData.icon);
        if (tex != null)
        {
            pic.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        }
    }

    public void OnPointerClick(PointerEventData data)
    {
        OpenAcitivityDtailPanel(activityData);
    }

    /// <summary>
    /// 打开活动详情界面，并隐藏当前界面
    /// </summary>
    /// <param name="data"></param>
    void OpenAcitivityDtailPanel(ConfigData_Activity data)
    {
        // A null or empty detailPanel falls back to the "activitydetailpanel" prefab.
        string detailPanelName = (data.detailPanel == string.Empty || data.detailPanel == null) ? "activitydetailpanel" : data.detailPanel;

        var panel = SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_activity_detail>(detailPanelName, ResourceSource.lobby, Anchor.Center_Center, UILayer.Top);
        panel.InitData(data);

        // The list is closed only after the detail panel has been opened and filled.
        InstanceUI<map_window_activity>.Instance.OnClose();
    }



}
