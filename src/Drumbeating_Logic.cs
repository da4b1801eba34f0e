/*
 * Shows a scrolling top-of-screen message fetched from the server once in Start. A reply flag of
 * "1" shows the bar, sizes the text, moves the quit and compass buttons down and starts scrolling.
 * Any other flag hides the bar and keeps the buttons higher. Every frame, Update calls Move, which
 * alternates between two states. While isMove is set, the text slides left. While isStop is set,
 * the text stays hidden for five seconds before scrolling again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// JSON shape of the top-message reply. result holds the text to scroll, and flag decides whether
/// the bar is shown.
/// </summary>
[Serializable]
public class jsondata_TitalInfo
{

    public string msg;

    public string result;

    public string flag;
}
//头标的跑马灯
public class Drumbeating_Logic : SingletonBehaviour<Drumbeating_Logic>
{
    public RectTransform quitBtn;
    public RectTransform compassBtn;
    public GameObject drumbeating;


    public Text text;
    jsondata_TitalInfo titaInfo;
    /// <summary>
    /// Scroll state: recentX is the text's current x, isMove is true while sliding, isStop is true
    /// during the pause, and time counts the pause in seconds.
    /// </summary>
    float recentX;
    bool isMove;
    bool isStop;
    float time;

    /// <summary>
    /// Approximate pixel width of the message, computed as character count times font size.
    /// </summary>
    float textLength;
    /// <summary>
    /// Scroll speed in UI units per second.
    /// </summary>
    public float speed = 100f;
    void Start()
    {
        AskServer();
    }

    void Update()
    {
        Move();
    }

    void AskServer()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/util/topMessage?customerId", AskOK, AskError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }
    void AskOK(HttpRespondData data)
    {
        string Decrypt_Data = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        titaInfo = JsonUtility.FromJson<jsondata_TitalInfo>(Decrypt_Data);
        if (titaInfo.flag.Equals("1"))
        {
            drumbeating.SetActive(true);
            SetRectSize();
            SetBtnPos(titaInfo.flag);
            isMove = true;
        }
        else
        {
            drumbeating.SetActive(false);
            SetBtnPos(titaInfo.flag);
        }
    }
    void AskError(HttpRespondData data)
    {

    }
    void SetRectSize()
    {
        text.text = titaInfo.result;
        // Example: a 20-character message at font size 30 gives a textLength of 600.
        textLength = text.text.Length * text.fontSize;
        text.GetComponent<RectTransform>().sizeDelta = new Vector2(textLength, 45);
        // The text starts with its centre at textLength/2. With a textLength of 600, it starts at
        // x = 300.
        text.rectTransform.anchoredPosition = new Vector2(textLength / 2, 0);
        text.rectTransform.anchoredPosition = new Vector2(textLength / 2, 0);
    }
    void SetBtnPos(string flag)
    {
        // With the bar visible the buttons sit at y = -120, 40 units lower than the -80 used
        // without it.
        if (flag.Equals("1"))
        {
            quitBtn.anchoredPosition = new Vector2(80, -120);
            compassBtn.anchoredPosition = new Vector2(-80, -120);
        }
        else
        {
            quitBtn.anchoredPosition = new Vector2(80, -80);
            compassBtn.anchoredPosition = new Vector2(-80, -80);
        }
    }

    void Move()
    {
        if (isMove == true)
        {
            // The position is read back from the RectTransform each frame, not cached.
            recentX = text.rectTransform.anchoredPosition.x;

            recentX -= speed * Time.deltaTime;
            text.rectTransform.anchoredPosition = new Vector2(recentX, 0);
            // Continuing the example, scrolling ends once x passes -600. From 300 that is 900
            // units, or 9 seconds at speed 100. The text is then hidden and put back at its start.
            if (Mathf.Abs(recentX) > textLength)
            {
                text.gameObject.SetActive(false);
                text.rectTransform.anchoredPosition = new Vector2(textLength / 2, 0);
                isStop = true;
                isMove = false;
            }

        }

        if (isStop)
        {
            time += Time.deltaTime;
            // After a 5-second pause the text reappears and scrolls again, so the cycle repeats
            // for as long as the object runs.
            if (time > 5)
            {
                text.gameObject.SetActive(true);
                isMove = true;
                isStop = false;
                time = 0;
            }


        }


    }


}
