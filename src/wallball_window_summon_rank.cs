/*
 * Leaderboard window with city and province tabs. Each tab clears the current rows, marks itself
 * with selectColor[1] and the other tab with selectColor[0], and requests up to rankCount entries.
 * The shared RequestRankOK sorts the reply by numeric id and passes the count to UIWarpContent,
 * which calls onInitializeItem to fill each row from the stored ranks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class wallball_window_rank : InstanceUI<wallball_window_rank>
{
    //关闭按钮
    public Button closeBtn;

    //城市排行
    public Button cityRankBtn;

    //省份排行
    public Button provinceRankBtn;

    //排行榜组件
    public Transform goParentTrans;

    public UIWarpContent warpContent;

    public Color[] selectColor;

    public int rankCount;

    protected wallball_json_rank ranks;

    protected override void DoStart()
    {
        closeBtn.onClick.AddListener(OnClickClose);

        cityRankBtn.onClick.AddListener(CityRank);

        provinceRankBtn.onClick.AddListener(ProvinceRank);

        // The city ranking is the tab shown on open.
        CityRank();

    }

    public void ProvinceRank()
    {
        DeleteAllChild();

        provinceRankBtn.gameObject.GetComponent<Image>().color = selectColor[1];
        cityRankBtn.gameObject.GetComponent<Image>().color = selectColor[0];
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty,0);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_province_ranking?customerId;limitTotals", RequestRankOK, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, rankCount);
    }

    public void CityRank()
    {
        DeleteAllChild();

        provinceRankBtn.gameObject.GetComponent<Image>().color = selectColor[0];
        cityRankBtn.gameObject.GetComponent<Image>().color = selectColor[1];
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_city_ranking?customerId;limitTotals", RequestRankOK,null,EncryType.DES,Singleton<GlobalDataManager>.Instance.global_user_info.customID,rankCount);
    }

    public void DeleteAllChild()
    {
        int len = goParentTrans.transform.childCount;
        for (int i = 0; i < len; i++)
        {
            // Destroy takes effect at frame end, so children stay in place and indexes stay valid
            // during this loop.
            Destroy(goParentTrans.transform.GetChild(i).gameObject);
        }
    }

    private void OnClickClose()
    {
        UIManager.CloseUI(gameObject);
    }

    #region message
    private void RequestRankOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("SendOK www.text" + result);
        ranks = JsonUtility.FromJson<wallball_json_rank>(result);
        if (ranks.result.Count > 1)
        {
            // Sorting uses RankCompare, so ids 2, 10, 1 come out as 1, 2, 10 rather than in string
            // order.
            ranks.result.Sort(new RankCompare());
        }
        ShowRank(ranks);
    }
    #endregion

    private void ShowRank(wallball_json_rank rank)
    {
        // Fetched again on each reply, replacing any editor assignment.
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();

        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init("wallball_windowitem_rank", rank.result.Count,ResourceSource.game,"prefab/ui/");

        warpContent.UpdateRectItem();


    }

    /// <summary>
    /// Reads from the ranks field, so rows reflect the most recent reply.
    /// </summary>
    private void onInitializeItem(UIWarpContentItem go, int dataIndex)
    {
        (go as wallball_windowitem_rank).UpdateScore(ranks.result[dataIndex]);

    }
}

public class RankCompare : IComparer<wallball_json_rank_data>
{
    public int Compare(wallball_json_rank_data x, wallball_json_rank_data y)
    {
        // int.Parse throws if an id is not a whole number.
        int intx = int.Parse(x.id);
        int inty = int.Parse(y.id);
        return intx.CompareTo(inty);
    }
}
