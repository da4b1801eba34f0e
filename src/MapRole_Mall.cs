/*
 * On a tap, logs "mall" plus the id and requests the mall list. A "1" flag opens store_panel,
 * sizes its content to 110 units per entry and creates one item per entry with its name and
 * number. On error it shows a network notice.
 */
using System;
using UnityEngine;


public class MapRole_Mall : MapRoleTemp<MapRoleInfo_Shop> {
    public TextMesh nameTM;
    public override void OnClick() {
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("mall" + mRoleInfo.id);
        OpenStorePanel();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Type 1 roles keep whatever text the prefab gives nameTM.
        if (mRoleInfo.type != 1)
        {
            nameTM.text = mRoleInfo.name;
        }
    }

    public void OpenStorePanel()
    {
        SingletonUI<LoadingPanel>.Instance.Open();//打开页面
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/centermall?customerId", ok, error,EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);//请求服务器
    }

    void ok(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        //解析
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        
        jsondata_Store huoguo = JsonUtility.FromJson<jsondata_Store>(json);

        // Any other flag only closes the loading panel and shows nothing.
        if (string.Equals(huoguo.flag, "1"))
        {
            Map_Store_panel storePanel = SingletonBehaviour<UIManager>.Instance.OpenUI<Map_Store_panel>("store_panel",ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            // Four entries give a height of 440; an x of 0 leaves the width to the anchors.
            storePanel.Content.GetComponent<RectTransform>().sizeDelta = new Vector2(0,huoguo.result.Count*110);
            for (int i = 0; i < huoguo.result.Count; i++)
            {
                GameObject go = GameObject.Instantiate(storePanel.item, storePanel.Content);
                go.GetComponent<Stroe_item>().huoguoInfo.text = huoguo.result[i].mall_name;
                go.GetComponent<Stroe_item>().mall_num = huoguo.result[i].mall_num;
            }
        }
    }

    void error(HttpRespondData data)
    {
        
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
    }

}
