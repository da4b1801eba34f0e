/*
 * Shows the running score. Init caches the text's Animator and subscribes addScore to scoreAction,
 * so each score change rewrites the text and replays the scale animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jump_panel_game : Jump_Panelabstract
{
    public Text score;
    Animator scoreAnimator;

    public override void panelInit()
    {
        score.text = string.Empty + Jump_GameManager.Instance.Score;
        // Init must have run first, because addScore plays the Animator cached there.
        addScore(Jump_GameManager.Instance.Score);
    }

    /// <summary>
    /// 添加分数
    /// </summary>
    /// <param name="scoreNum"></param>
    public void addScore(int scoreNum)
    {
        score.text = string.Empty + scoreNum;
        scoreAnimator.Play("TextTure@scale",0);
    }

    public override void Init()
    {
        scoreAnimator = score.GetComponent<Animator>();
        Jump_GameManager.Instance.scoreAction +=addScore;
    }
}
