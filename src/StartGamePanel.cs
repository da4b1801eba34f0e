/*
 * The in-game display for score, timer, close button and ice skill. Init wires the buttons,
 * StartGame resets the score, and ShowTime resets the timer and shows the ice button. Update
 * redraws the score and timer every frame. EndTime stops the timer display and clears the ice
 * state. The ice skill sets a shared flag that QiqiuManager uses to slow the game clock.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class StartGamePanel : InstanceUI<StartGamePanel>
{


    public Text scoreText;
    public Text timeText;

    public Button closeButton;

    public Image scoreBg;

    private bool isShowStart = false;

    public Button iceSkillButton;

    public GameObject goIceSkill;

    public void StartGame()
    {
        QiqiuUtils.sorce = 0;
        this.closeButton.gameObject.SetActive(true);
        this.scoreText.text = string.Empty;
        this.scoreBg.gameObject.SetActive(true);
    }

    public void ShowTime()
    {
        isShowStart = true;
        // The timer is reset here, when spawning begins, rather than at countdown start.
        QiqiuUtils.addTimeCount = 0;
        QiqiuUtils.timeCount = QiqiuUtils.qiqiuConfig.timeCount;
        ShowIceButton();
    }

    public void EndTime()
    {
        isShowStart = false;
        QiqiuUtils.isIceSkill = false;
        // Writes the final time once, because Update stops redrawing the timer once isShowStart is
        // false.
        this.timeText.text = "计时：" + QiqiuUtils.timeCount;
        HideIceSkill();
        HideIceButton();
    }

    public void HideStart()
    {
        this.closeButton.gameObject.SetActive(false);
        this.scoreBg.gameObject.SetActive(false);
    }

    public void Init()
    {
        this.closeButton.onClick.AddListener(CloseButton);
        this.closeButton.gameObject.SetActive(true);
        this.iceSkillButton.onClick.AddListener(IceSkillButton);
        this.scoreBg.gameObject.SetActive(false);
        HideIceSkill();
        HideIceButton();
    }

    public void ShowIceButton()
    {
        this.iceSkillButton.gameObject.SetActive(true);
        iceSkillButton.interactable=true; 
    }

    public void HideIceButton()
    {
        this.iceSkillButton.gameObject.SetActive(false);
    }

    public void IceSkillButton()
    {
        // The flag check keeps clicks from stacking effects while the skill is already active.
        if (!QiqiuUtils.isIceSkill)
        {
            SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "frozen", false, 1f, 0f, false, 1f);
            QiqiuUtils.isIceSkill = true;
            this.goIceSkill.SetActive(true);
            this.iceSkillButton.interactable = false;
            StartCoroutine(EndIceSkill());
        }
    }

    public IEnumerator EndIceSkill()
    {
        // The effect lasts skillTime seconds. The button then stays disabled for another
        // skillIceTime seconds before it can be used again.
        yield return new WaitForSeconds(QiqiuUtils.qiqiuConfig.skillTime);
        HideIceSkill();
        QiqiuUtils.isIceSkill = false;
        yield return new WaitForSeconds(QiqiuUtils.qiqiuConfig.skillIceTime);
        iceSkillButton.interactable = true;
    }

    public void HideIceSkill()
    {
        this.goIceSkill.SetActive(false);
    }

    public void CloseButton()
    {
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

    public void Update()
    {
        if(QiqiuUtils.isStartBalloonGame)
        {
            this.scoreText.text = "计分：" + QiqiuUtils.sorce;
        }
        if(isShowStart)
        {
            // Pads values below 10 with a leading zero, so 9 shows as "09" and 12 as "12".
            this.timeText.text = "计时：" + (QiqiuUtils.timeCount >= 10 ? string.Empty : "0") + QiqiuUtils.timeCount;
        }
    }
}
