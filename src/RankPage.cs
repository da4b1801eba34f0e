/*
 * Shows the ranking list. Open sends the ranking request and clears the old rows. SendOK decrypts
 * and parses the reply, sorts the entries and calls ShowRank. ShowRank copies the entries into
 * listItem and hands their count to the warp list. The warp list calls onInitializeItem to fill
 * each row from listItem by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class QiqiuRankCompare : IComparer<jsondata_qiqiu_rank_data>
{
    public int Compare(jsondata_qiqiu_rank_data x, jsondata_qiqiu_rank_data y)
    {
        // Orders entries by id read as an integer, ascending, so "2" comes before "10". An id that
        // is not a number makes Int32.Parse throw.
        return Int32.Parse((x.id)).CompareTo(Int32.Parse(y.id));
    }
}


public class RankPage : InstanceUI<RankPage>
{
    private OnCallBack quitCallBack;

    public Text scoreText;

    public Button quitButton;

    public Transform goParentTrans;

    private UIWarpContentQiQiu warpContent;

    private List<jsondata_qiqiu_rank_data> listItem;

    private jsondata_qiqiu_rank rank;

    private void SendOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("SendOK www.text" + result);
        rank = JsonUtility.FromJson<jsondata_qiqiu_rank>(result);
        // Sorting is skipped for zero or one entry, since there is nothing to order.
        if (rank.result.Count > 1)
        {
            rank.result.Sort(new QiqiuRankCompare());
        }
        ShowRank();
    }

    public void Open()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/qiqiou/getRankingList?customerId;gameId", delegate(HttpRespondData respond) {
            this.SendOK(respond);
        }, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id);
        DeleteAllChild();
        transform.localScale = Vector3.one;
    }

    void Start()
    {
        quitButton.onClick.AddListener(QuitButton);
    }

    public void SetCallBack(OnCallBack onQuitCallBack)
    {
        this.quitCallBack = onQuitCallBack;
    }

    public void DeleteAllChild()
    {
        int totalChildNum = this.goParentTrans.transform.childCount;
        for (int i = 0; i < totalChildNum; i++)
        {
            Destroy(this.goParentTrans.transform.GetChild(i).gameObject);
        }
    }

public void ShowRank()
    {
        DeleteAllChild();
        listItem = new List<jsondata_qiqiu_rank_data>();
        // With no reply parsed yet, the list stays empty and the warp list is given zero rows.
        if (rank != null)
        {
            for (int i = 0; i < this.rank.result.Count; i++)
            {
                listItem.Add(this.rank.result[i]);
            }
        }       
        warpContent = this.gameObject.transform.GetComponentInChildren<UIWarpContentQiQiu>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(listItem.Count, ResourceSource.game, SourceType.UI);
        // Reads the best score and rank from GlobalMsgData, which AddSendOK fills, so a score
        // reply has to arrive before this runs.
        scoreText.text = "您最高得分：" + GlobalMsgData.qiqiuScoreData.score + "\n当前排名：" + GlobalMsgData.qiqiuScoreData.id;
        warpContent.UpdateRectItem();
    }

    void onInitializeItem(GameObject go, int dataIndex)
    {
        // dataIndex has to be within listItem, because it is used directly as the list index.
        go.GetComponent<RankInfo>().SetData(listItem[dataIndex]);
    }

    public void QuitButton()
    {
        quitCallBack();
    }

    public delegate void OnCallBack();

}
