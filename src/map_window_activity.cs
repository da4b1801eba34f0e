/*
 * Lists the activities near the player in the main map's activity window. Open reads the activity
 * config and then queries the server. The server's list is sorted by distance and filtered to IDs
 * present in the config. Each kept activity gets its distance written into its config entry and is
 * shown in a row. Existing rows are reused in order, new rows are created as needed, and surplus
 * rows are destroyed. A failed request only shows the no-activity tip.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;

/// <summary>
/// 主界面的 活动UI中展示的活动信息
/// </summary>
public class map_window_activity : InstanceUI<map_window_activity>
{
    public RectTransform ListContent;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button CloseBtn;

    /// <summary>
    /// 没有活动时的 提示信息
    /// </summary>
    public GameObject NoActivityTip;

    public float RowHeight = 220;
    /// <summary>
    /// Row pool kept across openings. Row i shows the i-th activity that was kept after sorting and
    /// filtering.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// UI上展示的列表ID和相应配表信息的字典
    /// </summary>
    private Dictionary<int, ConfigData_Activity> activityConfigs;//配表中的活动信息 字典

    void Start()
    {
        CloseBtn.onClick.AddListener(OnClose);
    }

    public void Open()
    {
        // Scale and active state are reset because closing may leave the panel hidden or scaled
        // down.
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        // The config must be loaded before the request, because OnRequestOk indexes
        // activityConfigs.
        ReadActivityConfig();
        GetActivityInfo();
    }

    void GetActivityInfo()
    {
        // 调用接口，查询地图上有哪些活动
        Singleton<ServerRequestManager>.Instance.QueryActivityInfo(OnRequestOk, OnRequestError);
    }


    /// <summary>
    /// 请求活动信息成功后的回调
    /// </summary>
    /// <param name="infoList"></param>
    void OnRequestOk(List<jsondata_activity> infoList)
    {
        //没有的话显示提示
        NoActivityTip.SetActive(true);

        // Ascending by mi. For example, distances 300, 50 and 120 become 50, 120, 300, so the
        // nearest activity fills the first row.
        infoList = infoList.OrderBy(x => x.mi).ToList();

        int index = 0;
        foreach (var info in infoList)
        {
            // IDs missing from the config are skipped and use up no row, so index counts only
            // shown activities.
            if (activityConfigs.ContainsKey(info.id))
            {
                NoActivityTip.SetActive(false);
                // The distance is stored on the shared config object itself, and
                // map_window_activity_item.InitData reads it from there.
                activityConfigs[info.id].distance = info.mi;//由于 infoList是按照距离排序，所以可以直接将距离信息保存到map中

                if (itemList.Count > index)
                {
                    itemList[index].GetComponent<map_window_activity_item>().InitData(activityConfigs[info.id]);
                }
                else
                {
                    AddActivitylItem(activityConfigs[info.id]);
                }
                index++;
            }
        }

        // Example: with 5 rows and 3 shown activities, rows 5 and then 4 are destroyed from the
        // end, leaving 3.
        if (index < itemList.Count)
        {
            while (index < itemList.Count)
            {
                Destroy(itemList[itemList.Count - 1]);
                itemList.RemoveAt(itemList.Count - 1);
            }
        }
    }

    /// <summary>
    /// 网络请求失败，执行的逻辑
    /// </summary>
    /// <param name="errorMsg"></param>
    void OnRequestError(string errorMsg)
    {
        NoActivityTip.SetActive(true);//显示没有活动的提示文字。
    }

    void ReadActivityConfig()
    {
        // 读取配表数据
        activityConfigs = Singleton<ConfigManager>.Instance.GetConfigData<ConfigData_Activity>("activitylist");
    }

    void AddActivitylItem(ConfigData_Activity activityData)
    {
        GameObject item = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/ui/", "map_window_activity_item");
        item.GetComponent<map_window_activity_item>().InitData(activityData);
        // The new row is parented under ListContent, and its scale is then reset to one after
        // reparenting.
        item.transform.parent = ListContent;
        item.transform.localScale = Vector3.one;
        itemList.Add(item);
    }

    public void OnClose()
    {
        UIManager.CloseUI(gameObject);
    }

}
