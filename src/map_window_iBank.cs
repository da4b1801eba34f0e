using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Map_window_iBank : InstanceUI<Map_window_iBank>
{
    public RectTransform ListContent;

    public Button CloseBtn;

    private List<GameObject> itemList = new List<GameObject>();

    private static Action dr;

    protected override void DoStart()
    {
        CloseBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClose));
        Message_iBankActivetyList();
    }

    private void Message_iBankActivetyList()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/bankList?customerId", new Action<HttpRespondData>(MessageiBankActivityOK), new Action<HttpRespondData>(MessageiBankActivityError), EncryType.DES, new object[]
        {
            Singleton<GlobalDataManager>.Instance.global_user_info.customID
        });
    }

    private void MessageiBankActivityOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        iBank_datas ibank_datas = JsonUtility.FromJson<iBank_datas>(json);
        if (ibank_datas.flag == "1")
        {
            for (int i = 0; i < ibank_datas.result.Count; i++)
            {
                AddActivitylItem(ibank_datas.result[i]);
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
        GameObject resource = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/ui/", "map_window_iBank_item", false);
        resource.GetComponent<map_window_iBank_item>().InitData(ibankdata);
        resource.transform.parent = ListContent;
        resource.transform.localScale = Vector3.one;
        itemList.Add(resource);
    }

    public void OnClose()
    {
        UIManager.CloseUI(base.gameObject);
    }
}
