/*
 * The ranking panel. A toggle chooses the province or city lists from the HTTP component's cached
 * rankInfoMix, filling pooled rows into a content transform and the player's own row. After a new
 * record, opening the panel first refetches the data behind a loading panel and redraws on the
 * callback. isLock blocks closing while a list is being rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jump_panel_rank : Jump_Panelabstract {
    public Transform RankListTransform;
    public Jump_panel_rank_userInfo userInfo;
    public Toggle isSheng;
    public Text rankErr;
    public Button exitBtn;
    public bool isLock = false;

    public override void Init() {
        isSheng.onValueChanged.AddListener(RankRefash);
        exitBtn.onClick.AddListener(escOnClick);
    }

    public override void panelInit() {
        // Switching province on when it is off fires onValueChanged, which redraws through
        // RankRefash. If it is already on and no refetch is pending, the previous contents stay as
        // they were.
        if (!isSheng.isOn)
            isSheng.isOn = true;


        if (Jump_GameManager.Instance.isRefashScore) {
            Jump_GameManager.Instance.httpComponent.RefashRankInfoMix(refashRank);
            SingletonUI<LoadingPanel>.Instance.Open("刷新排行榜中...", 0.8f);
        }

    }
    public void refashRank() {
        SingletonUI<LoadingPanel>.Instance.Close();
        RankRefash(isSheng.isOn);
    }
    //退出
    public override void escOnClick() {
        if (!isLock) {
            Jump_GameManager.Instance.uiComponent.selectPanel(panelName, false);
        }

    }

    /// <summary>
    /// 点击开关函数
    /// </summary>
    /// <param name="isShen"></param>
    public void RankRefash(bool isShen) {
        isLock = true;
        if (isShen) {
            RankList(Jump_GameManager.Instance.httpComponent.rankInfoMix.province_Rank);
            RankUser(Jump_GameManager.Instance.httpComponent.rankInfoMix.province_info);
        }
        else {
            RankList(Jump_GameManager.Instance.httpComponent.rankInfoMix.city_Rank);
            RankUser(Jump_GameManager.Instance.httpComponent.rankInfoMix.city_info);
        }
    }

    /// <summary>
    /// 初始化用户排名
    /// </summary>
    /// <param name="userRank"></param>
    public void RankUser(Jump_jsondata_user userRank) {
        if (userRank != null && userRank.flag.Equals("1") && userRank.result != null) {
            userInfo.ShowRank(userRank.result, false);
        }
        else {
            userInfo.err();
        }
    }
    /// <summary>
    /// 排行榜获取函数
    /// </summary>
    public void RankList(Jump_jsondata_ranklist ranklist) {
        // Every pooled row goes back to the pool first, so rows from the other list never linger,
        // whether or not new data arrived.
        SingletonTemplate<Jump_GamePool>.Instance.DisableObjectWitchTable("rankInfo");
        // A flag of "1" marks a successful response. A null list object is caught before flag is
        // read.
        if (ranklist != null && ranklist.flag.Equals("1") && ranklist.result != null && ranklist.result.Length > 0) {
            rankErr.enabled = (false);
            
            RankListTransform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            // The content height is 110 per row, so 20 rows give 2200, and the content is reset to
            // its anchored origin.
            RankListTransform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ranklist.result.Length * 110);

            
            foreach (var item in ranklist.result) {
                Jump_panel_rank_userInfo rankItem = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Jump_panel_rank_userInfo>("rankInfo", Vector3.zero, Quaternion.identity);
                rankItem.transform.parent = RankListTransform;
                // List rows use the default masking, while RankUser passes false so the player's
                // own id is shown unmasked.
                rankItem.ShowRank(item);
                (rankItem.transform as RectTransform).localScale = Vector3.one;
            }
            
            
        }
        else {
            rankErr.enabled = (true);
            rankErr.text = "暂未排行信息";
        }
        isLock = false;
    }
}
