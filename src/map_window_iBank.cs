/*
 * Bank activity list window. On start it hooks up the close button and requests the activity list
 * for the current customer. When the decrypted reply has flag "1", each entry becomes a
 * map_window_iBank_item prefab parented under ListContent; any other flag adds nothing. On error a
 * notice offers a retry that sends the request again, or a cancel that closes the notice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Map_window_iBank : InstanceUI<Map_window_iBank>
{
    public RectTransform ListContent;

    public Button CloseBtn;

    /// <summary>
    /// Items are only appended to this list and never removed here.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();

    protected override void DoStart()
    {
        CloseBtn.onClick.AddListener(OnClose);
        Message_iBankActivetyList();
    }

    private void Message_iBankActivetyList()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/bankList?customerId", MessageiBankActivityOK, MessageiBankActivityError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void MessageiBankActivityOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        iBank_datas bankList = JsonUtility.FromJson<iBank_datas>(json);
        if (bankList.flag == "1")
        {
            for (int i = 0; i < bankList.result.Count; i++)
            {
                AddActivitylItem(bankList.result[i]);
            }
        }
    }

    private void MessageiBankActivityError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", delegate
        {
            Message_iBankActivetyList();
        }, delegate
        {
            SingletonUI<NoticePanel>.Instance.Close();
        });
    }

    private void AddActivitylItem(iBank_data ibankdata)
    {
        GameObject item = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/ui/", "map_window_iBank_item", false);
        item.GetComponent<map_window_iBank_item>().InitData(ibankdata);
        // Setting transform.parent keeps the world transform, so localScale is reset to one
        // afterwards to undo any scale change from reparenting.
        item.transform.parent = ListContent;
        item.transform.localScale = Vector3.one;
        itemList.Add(item);
    }

    public void OnClose()
    {
        UIManager.CloseUI(gameObject);
    }
}
