/*
 * Activity detail panel filled from one config entry. Every Text is optional, so one class can
 * serve differently laid-out prefabs. Close reopens and refreshes the activity list before closing
 * itself. Join looks up the activity ID in idList and takes the class name at the same index in
 * classList. It asks MapRoleManager for that role and clicks it if it exists; otherwise it shows a
 * notice.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 主界面的 活动UI中的活动详情界面
/// </summary>
public class map_window_activity_detail : MonoBehaviour
{
    public Button closeButton;
    public Button joinButton;
    public Image poster;

    public Text activityName;
    public Text descText;
    public Text ruleText;
    public Text awardText;
    public Text joinText;

    ConfigData_Activity data;

    /// <summary>
    /// idList and classList are parallel lists. The entry at index i of classList is the role class
    /// name for the activity ID at index i of idList.
    /// </summary>
    public List<int> idList = new List<int>();
    public List<string> classList = new List<string>();

    void Start()
    {
        if (closeButton != null)
        {
            closeButton.onClick.AddListener(Close);
        }

        joinButton.onClick.AddListener(ClickJoinBtn);
    }

    public void InitData(ConfigData_Activity data)
    {
        this.data = data;
        if (activityName != null)
        {
            activityName.text = data.name;
        }

        if (descText != null)
        {
            descText.text = data.brief;
        }

        if (ruleText != null)
        {
            ruleText.text = data.ruleText;
        }

        if (awardText != null)
        {
            awardText.text = data.awardText;
        }

        if (joinText != null)
        {
            joinText.text = data.joinText;
        }

        Texture2D posterTex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", data.poster);

        if (posterTex != null && poster != null)
        {
            // SetNativeSize then resizes the Image to the poster's pixel size.
            poster.sprite = Sprite.Create(posterTex, new Rect(0, 0, posterTex.width, posterTex.height), Vector2.zero);
            poster.SetNativeSize();
        }
    }

    public void Close()
    {
        // The list is opened again and Open is called so it reloads the config and queries the
        // server anew.
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_window_activity", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top);
        InstanceUI<map_window_activity>.Instance.Open();
        UIManager.CloseUI(gameObject);
    }


    public void ClickJoinBtn()
    {

        // The loop does not stop at the first match. Each index whose ID equals data.id is handled
        // in turn.
        for (int i = 0; i < idList.Count; i++)
        {
            if (data.id == idList[i])
            {
                // The class name must be one that Type.GetType can resolve from a plain string.
                System.Type role_type = System.Type.GetType(classList[i]);

                MapRoleBase role = SingletonBehaviour<MapRoleManager>.Instance.GetRole(role_type);

                if (role == null)
                {
                    SingletonUI<NoticePanel>.Instance.Open("当前距离范围内没有可进入的活动！");
                }
                else
                {
                    role.OnClick();
                    UIManager.CloseUI(gameObject);
                }
            }
        }
    }
}
