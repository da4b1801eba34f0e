/*
 * Fills one ranking row. First place shows the gold image instead of a number, and the score is
 * printed. An 11-character customer_id is split around its middle four characters, which are
 * either masked or kept. Missing data shows the empty-row message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Jump_panel_rank_userInfo : MonoBehaviour {
    public Image Glod;
    public Text rankNum;
    public Text rankPhone;
    public Text rankScore;
    public void ShowRank(Jump_RankInfo rankInfo, bool encodePhone = true) {
        if (rankInfo == null || rankInfo.customer_id == null) {
            err();
            return;
        }

        if (rankInfo.rownum == 1) {
            Glod.enabled = (true);
            rankNum.enabled = (false);
        }
        else {
            Glod.enabled = (false);
            rankNum.enabled = (true);
            rankNum.text = rankInfo.rownum + string.Empty;
        }

        rankScore.text = rankInfo.score + string.Empty;
        string phone = rankInfo.customer_id;

        // For example, 12345678901 masked becomes "123 xxxx 8901" and unmasked becomes "123 4567
        // 8901". Ids of any other length are shown as they are.
        if (phone.Length == 11 && encodePhone != false) {
            phone = phone.Substring(0, 3) + " xxxx " + phone.Substring(7);
        }
        else if (phone.Length == 11) {
            string middle = phone.Substring(3, 4);
            phone = phone.Substring(0, 3) + string.Format(" {0} ", middle) + phone.Substring(7);
        }

        rankPhone.text = phone;

    }
    /// <summary>
    /// 暂无信息
    /// </summary>
    public void err() {
        Glod.enabled = false;
        rankNum.enabled = (false);
        rankScore.text = string.Empty;
        rankPhone.text = "暂未计入排行榜";
    }
}
