/*
 * Panel showing the player's wall ball result: personal best, province, city and national
 * rankings, and a text block. init sends a DES-encrypted request for the current customer, and the
 * reply fills the text fields. A failed request shows a notice whose retry sends the request
 * again. Closing the panel hands control back to map_window_tip_manager so the remaining
 * notifications can show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class map_window_wallBallEndActivityTip : SingletonBehaviour<map_window_wallBallEndActivityTip>
{
    public Text                         maxScoreText;                   //	个人
    public Text                         provinceText;                   //  省
    public Text                         cityText;                       //  市
    public Text                         allPeopleText;                  //  全国
    public Text                         overTenkText;                   //  破万者
    public Text                         contentText;                    //  文字内容      

    public Button                       okButton;                    //  确定      
    /// <summary>
    /// Endpoint path with the customer id parameter name, used by the first request and by retries.
    /// </summary>
    public const string MSG_Ball_CANSHOWTIPDETAIL = "/ball/ballMsg?customerId";
    private void Start()
    {
        okButton.onClick.AddListener(didClickCloseBtn);
    }

    private void Update()
    {

    }

    public void  init()
    {
        Message_ShowWallBallAwardTipDetail();
    }

    /// <summary>
    /// The panel is closed first, then init starts the notification request.
    /// </summary>
    private void didClickCloseBtn()
    {
        UIManager.CloseUI(gameObject);
        //关闭界面 显示其他活动
        map_window_tip_manager.Instance.init();
    }

    /// <summary>
    /// 查询最高分 全国，市，省 排名
    /// </summary>
    void Message_ShowWallBallAwardTipDetail()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MSG_Ball_CANSHOWTIPDETAIL, RequestWallBallAwardTipDetailOK, RequestWallBallAwardTipDetailError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    void RequestWallBallAwardTipDetailOK(HttpRespondData respond)
    {
        string temp_result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_canshowwallballawardtipdetail jsondata = JsonUtility.FromJson<jsondata_canshowwallballawardtipdetail>(temp_result);
        print("showwallballawardtipdetail:" + jsondata);

        maxScoreText.text   = jsondata.highest;
        provinceText.text   = jsondata.province;
        cityText.text       = jsondata.city;
        allPeopleText.text  = jsondata.allCount;
        overTenkText.text   = jsondata.allAbove;
        // A '$' in the content marks a line break, so "a$b" shows as two lines.
        contentText.text    = jsondata.content.Replace('$','\n');
    }

    void RequestWallBallAwardTipDetailError(HttpRespondData respond)
    {
        // Passing the request method as the callback makes the notice retry it.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_ShowWallBallAwardTipDetail);
    }
}
