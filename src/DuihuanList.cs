/*
 * Builds the exchange list. ShowDuihuanList loads the duihuan_data table into a static dictionary
 * and then asks the server through usrAwardMsg whether the user can exchange. On flag "1" it
 * fetches awardMsg and sets each canDHList entry whose dhListId matches an article. Otherwise it
 * marks every entry false. Either way, InitList runs only when canDHList has one entry per table
 * row, and its item callback fills each DuihuanItem from the table.
 */
using System.Collections.Generic;
using UnityEngine;


public class DuihuanList : SingletonBehaviour<DuihuanList>
{
    public Transform goParentTrans;
    private UIWarpContentBag warpContent;
    /// <summary>
    /// Keys are read as "1", "2" and so on, one above the zero-based list index.
    /// </summary>
    public static Dictionary<string, Data_Duihuan> duihuanData;
    private List<jsondata_duihuanlist> dhlistdata = new List<jsondata_duihuanlist>();
    /// <summary>
    /// Must hold at least one entry per table row, in table order, because it is indexed up to
    /// duihuanData.Count - 1.
    /// </summary>
    public List<bool> canDHList ;
    /// <summary>
    /// Parallel to canDHList: a match on dhListId[j] sets canDHList[j].
    /// </summary>
    public List<string> dhListId ;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void ShowDuiHuanList()
    {
        duihuanData = ReadTable.Read<Dictionary<string, Data_Duihuan>>(ResourceManager.Instance.GetResource <TextAsset>(ResourceSource.lobby, "config/", "duihuan_data", false).text, 1);
        Message_CheckCanDuiHuan();
    }

    public void Message_CheckCanDuiHuan()
    {
        // Existing rows are destroyed before every check, so a retry does not stack duplicates.
        DeleteAllChild();
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);
        MessageManager.Instance.HttpSend("/util/usrAwardMsg?customerId", MessageCheckOK, MessageCheckError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);   
    }

    private void MessageCheckOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("dh check data"+json);
        jsondata_duihuan_checkanduse item = JsonUtility.FromJson<jsondata_duihuan_checkanduse>(json);
        if (item.flag == "1")
        {
            Message_DuiHuanList();
        }
        else
        {
            // If canDHList is shorter than the table, this indexing throws before the length guard
            // below is reached.
            for (int i = 0; i < duihuanData.Count; i++)
            {
                canDHList[i] = false;
            }

            if (canDHList.Count == duihuanData.Count)
            {
                InitList();
            }
        }
    }

    private void MessageCheckError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_CheckCanDuiHuan, () => { SingletonUI<NoticePanel>.Instance.Close(); });
    }

    private void Message_DuiHuanList()
    {

        //发送获取兑换列表
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty,0);
        MessageManager.Instance.HttpSend("/util/awardMsg?customerId", MessageDuiHuanOK, MessageDuiHuanError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void MessageDuiHuanOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("duihuan data" + json);
        jsondata_duihuan item = JsonUtility.FromJson<jsondata_duihuan>(json);
        if (item.flag == "1")
        {
            dhlistdata = item.result;

            // For dhListId ["a","b"] with a result holding a of type "1" and b of type "0",
            // canDHList becomes [true,false]. Ids absent from the result keep their previous
            // value.
            for (int i = 0; i < dhlistdata.Count; i++)
            {
                jsondata_duihuanlist jdhl = dhlistdata[i];
                for (int j = 0; j < dhListId.Count; j++)
                {
                    if (jdhl.articleid == dhListId[j])
                    {
                        if (jdhl.type == "1")
                        {
                            canDHList[j] = true;
                        }
                        else
                        {
                            canDHList[j] = false;
                        }

                    }
                }

            }

            // The list is built only when the flag list covers exactly the table rows.
            if (canDHList.Count == duihuanData.Count)
            {
                InitList();
            }
        }
        else
        {
            // The server's own msg text is shown when the flag is not "1".
            SingletonUI<NoticePanel>.Instance.Open(item.msg, () => { SingletonUI<NoticePanel>.Instance.Close(); });
        }
    }

    private void MessageDuiHuanError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // This notice gets only the retry callback, which requests awardMsg again.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_DuiHuanList);
    }

    /// <summary>
    /// The callback is assigned before Init so that rows created during Init are filled. Restoring
    /// the scale to one makes the list visible.
    /// </summary>
    private void InitList()
    {
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContentBag>();
       
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(duihuanData.Count, ResourceSource.lobby, "prefab/shop/");
        warpContent.UpdateRectItem();
        transform.localScale = Vector3.one;
    }

    public void DeleteAllChild()
    {
        // The count is taken once, and Destroy is deferred until the end of the frame, so
        // GetChild(i) stays valid throughout the loop.
        int childCount = goParentTrans.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Destroy(goParentTrans.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// For dataIndex 0, this reads key "1", passes index 1 and passes the table size as the total.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex)
    {
        go.GetComponent<DuihuanItem>().SetDuiHuanItem(duihuanData[(dataIndex + 1).ToString()].duihuan_name, duihuanData[(dataIndex + 1).ToString()].duihuan_res, canDHList[dataIndex], dataIndex + 1, duihuanData.Count);
    }
}
