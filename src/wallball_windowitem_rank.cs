/*
 * Fills one leaderboard row with rank and score and hides characters 4 to 7 of the customer id, so
 * 1234567890 shows as 123****890 and 12345 as 123**.
 */
using UnityEngine.UI;
using UnityEngine;

public class wallball_windowitem_rank : UIWarpContentItem
{
    public Text rankIndex;
    public Text rankUsr;
    public Text rankScore;

    public void UpdateScore(wallball_json_rank_data data)
    {
        rankIndex.text = data.id.ToString();
        rankScore.text = data.score.ToString();
        var chars = data.customerId.ToString().ToCharArray();
        for (int i = 3; i < chars.Length && i < 7; ++i)
        {
            chars[i] = '*';
        }
        rankUsr.text = new string(chars);
    }
}
