/*
 * Entry in the activity list that carries a mall number. When clicked, it requests that mall's
 * details. If the reply flag is "1", it closes the activity list panel and opens the detail panel
 * on the top layer. It then fills in the description and time range. A network error shows a
 * notice instead.
 */
using UnityEngine;
using UnityEngine.UI;

//活动列表详情查看
public class Stroe_item : MonoBehaviour
{
    public Text huoguoInfo;
    public Button ItemButton;

    /// <summary>
    /// Sent as the mallID argument of the detail request. It is set on the prefab or by whoever
    /// builds the list.
    /// </summary>
    public int mall_num;

    void Start()
    {
        ItemButton.onClick.AddListener(StoreInfo);

    }


    void StoreInfo()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/mallDetail?mallID", ok, error, EncryType.DES, mall_num);


    }
    void ok(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_activity_info mallDetail = JsonUtility.FromJson<jsondata_activity_info>(json);
        // A flag other than "1" only closes the loading panel, which already happened above, and
        // the list stays open.
        if (string.Equals(mallDetail.flag, "1"))
        {
            
            SingletonBehaviour<Map_Store_panel>.Instance.Exit();
            Store_avtivity_info_panel infoPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<Store_avtivity_info_panel>("store_avtivity_info_panel", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top);
            infoPanel.describeinfo.text = mallDetail.result.mall_describe;
            infoPanel.timeinfo.text = mallDetail.result.time_range;
        }

    }
    void error(HttpRespondData data) 
    { 
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
    }


}
