/*
 * The round-over screen restores the AR toggle from the scene state and requests prize data, then
 * lays out one icon per prize. It reports a new best score upstream and marks the rankings for
 * refresh. Finally it counts the score up from zero before revealing the record line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Jump_panel_over : Jump_PnaelBtnabstract {
    public Text scoreText;

    public Text scoreHistorText;

    public Button startBtn;

    public Button ranklistBtn;

    public Button exitBtn;

    public Transform awardBackGround;

    public override void panelInit() {

        //开启AR开关
        ARTog.isOn = Jump_GameManager.Instance.sceneMouldComponent.isARScene;

        //判断奖励
        StopCoroutine("scoreAnimation");
        Jump_GameManager.Instance.awardComponent.UpdataAward(showAward);

        // Only a strictly higher score counts as a record. The isRefashScore flag set here makes
        // the rank panel refetch rankings the next time it opens.
        if (Jump_GameManager.Instance.Score > Jump_GameManager.Instance.HistoryScore) {
            scoreHistorText.text = "刷新纪录！";
            Jump_GameManager.Instance.httpComponent.UpDataUserScore(Jump_GameManager.Instance.Score);
            Jump_GameManager.Instance.HistoryScore = Jump_GameManager.Instance.Score;
            Jump_GameManager.Instance.isRefashScore = true;
        }
        else {
            scoreHistorText.text = "历史记录: " + Jump_GameManager.Instance.HistoryScore;
        }

        StartCoroutine("scoreAnimation");
    }

    IEnumerator scoreAnimation() {
        scoreHistorText.gameObject.SetActive(false);
        float scores = 0;
        while (true) {
            // Each Lerp by 0.1 closes a tenth of the remaining gap per frame. For a target of 10
            // the display reads 1, 2, 3, 3, 4 and so on. Rounding with +0.5 ends the loop once the
            // value is within half a point, and a score of 0 exits on the first check.
            if ((int)(scores + 0.5f) == Jump_GameManager.Instance.Score)
                break;
            scores = Mathf.Lerp(scores, Jump_GameManager.Instance.Score, 0.1f);
            scoreText.text = (string.Empty + (int)(scores + 0.5f));
            yield return 0;
        }
        scoreText.text = string.Empty + Jump_GameManager.Instance.Score;
        scoreHistorText.gameObject.SetActive(true);
        yield return 0;
    }

    public override void Init() {

        startBtn.onClick.AddListener(startListener);
        ranklistBtn.onClick.AddListener(ranklistListener);
        exitBtn.onClick.AddListener(exitListener);

        ARTog.onValueChanged.AddListener(arTogListener);

    }

    public void showAward(Jump_jsondata_requstAwardinfo raward) {
        StartCoroutine(showAwardIcons(raward));
    }

    IEnumerator showAwardIcons(Jump_jsondata_requstAwardinfo raward) {
        // A null result shows no icons. Each prizeID indexes jumpConfig for the icon and name, and
        // the 0.3 s wait staggers the icons as they appear.
        if (raward.result != null) {
            foreach (var item in raward.result) {
                Jump_AwardIcon icon = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Jump_AwardIcon>("awardIcon", Vector3.zero, Quaternion.identity);
                icon.Init(Jump_GameManager.Instance.awardComponent.jumpConfig[item.prizeID].awardIcon, Jump_GameManager.Instance.awardComponent.jumpConfig[item.prizeID].awardName+"\n"+item.value);
                icon.transform.parent = awardBackGround;
                yield return new WaitForSeconds(0.3f);
            }
        }
        yield return 0;
    }
}
