/*
 * Fills one ranking row from any of three record types.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankInfo : MonoBehaviour
{
    public Text scoreText;

    public Text rankText;

    public Text phoneText;

    public void SetData(jsondata_qiqiu_rank_data data)
    {
        rankText.text = data.id;
        // Keeps characters 0–2 and 7–10 of the customer id and replaces characters 3–6 with
        // "****", so an 11-character id stays 11 long. Ids shorter than 11 characters make
        // Substring throw.
        phoneText.text = data.customerId.Substring(0, 3) + "****" + data.customerId.Substring(7, 4);
        scoreText.text = data.score;
        gameObject.transform.localScale = Vector3.one;
    }

    public void SetData(jsondata_rank_data data)
    {
        rankText.text = data.id;
        phoneText.text = data.customerId.Substring(0, 3) + "****" + data.customerId.Substring(7, 4);
        scoreText.text = data.score;
        gameObject.transform.localScale = Vector3.one;
    }

    public void SetData(gameEnding_rankList_data data)
    {
        rankText.text = data.rankId;
        phoneText.text = data.customer_id.Substring(0, 3) + "****" + data.customer_id.Substring(7, 4);
        scoreText.text = data.alltime;
        gameObject.transform.localScale = Vector3.one;
    }

}
