/*
 * Short-lived floating labels. Both methods move the text up 120 units over one second and destroy
 * the panel after one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsPanel : MonoBehaviour
{
    public Text scoreText;

    public Text hintText;

    public void ShowTips(string content, Color textColor)
    {
        this.scoreText.color = textColor;
        this.scoreText.text = content;
        this.scoreText.transform.DOLocalMoveY(this.scoreText.transform.localPosition.y + 120f, 1f, false);
        Destroy(this.gameObject, 1f);
    }

    public void ShowNum(string content, Color textColor)
    {
        this.scoreText.color = textColor;
        this.scoreText.text = content;
        // The countdown numbers also grow to five times their size over that second.
        this.scoreText.transform.DOScale(5, 1);
        this.scoreText.transform.DOLocalMoveY(this.scoreText.transform.localPosition.y + 120f, 1f, false);
        Destroy(this.gameObject, 1f);
    }
}
