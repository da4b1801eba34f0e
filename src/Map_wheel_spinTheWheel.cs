/*
 * Spinning prize wheel panel. WheelBtnLogic opens it and fills itemNum, itme, ruleText and
 * isShowCommand. Start then wires the buttons, adds a WheelServerModule and shows the remaining
 * spin count, so those fields must be set before Start runs. Each spin takes one award id from
 * itme, animates the wheel to that slice, reports the id to the server and drops it from the list.
 * A redeemed code lets the server module append ids to the same list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Map_wheel_spinTheWheel : SingletonBehaviour<Map_wheel_spinTheWheel>
{
    public Button                       startBtn;
    public Button                       exitBtn;
    public Button                       okBtn;
    public InputField                   commandInpuField;
    public Image                        wheelImage;
    public GameObject                   commandSuccess;
    public AnimationCurve               animatorCurve;

    /// <summary>
    /// Award ids still to be drawn. Its Count is the remaining spin count shown in time, and
    /// WheelServerModule appends to this same list.
    /// </summary>
    public List<int>                    itme;
    /// <summary>
    /// Number of slices on the wheel; each slice covers 360 / itemNum degrees.
    /// </summary>
    public int                          itemNum;
    public Text                         time;

    public Text                         ruleText;
    public WheelBtnLogic                wheelBtnLogic;

    public  bool                        isShowCommand;

    private WheelServerModule           servermodule;
    private float                       anglePerItem;
    private int                         m_item                  ;
    private int                         itemIndex                    ;



    void Start()
    {
        Init();
    }


    void Init()
    {
        IsShowCommandinpuField(isShowCommand);

        startBtn.onClick.AddListener(StartGame);
        exitBtn.onClick.AddListener(ExitGame);
        okBtn.onClick.AddListener(OkBtnEvent);

        servermodule = gameObject.AddComponent<WheelServerModule>();
        time.text = "剩余抽奖次数 " + itme.Count.ToString() + " 次";
    }

    void IsShowCommandinpuField(bool isShow)
    {
        if(isShow)
        {
            commandInpuField.gameObject.SetActive(true);
        }else
        {
            commandInpuField.gameObject.SetActive(false);
        }
    }

    void StartGame()
    {   //动画
        // With 8 slices, each slice covers 45 degrees.
        anglePerItem = 360f / itemNum;
       

        if (itme.Count <= 0 || itemNum <= 0)
            return;

        // The id also serves as the index of the slice the wheel stops on.
        m_item = itme[itemIndex];
        StartCoroutine(SpinTheWheel(m_item));

        servermodule.AskRewardInterfaceSever(m_item);

        // Remove drops the first entry equal to the id, so the count falls by one.
        itme.Remove(m_item);
        
        time.text = "剩余抽奖次数 " + itme.Count.ToString() + " 次";
    }

        //启动中
    IEnumerator SpinTheWheel(int item)
    {
        // Disabling the button blocks a new spin while this one runs.
        startBtn.enabled = false;

        float startAngle = wheelImage.transform.eulerAngles.z;
        // Three full turns plus the slice offset. Subtracting startAngle makes the final absolute
        // angle independent of where the wheel started. Example: item 2 on 8 slices ends at 1080 +
        // 90 + 22.5 = 1192.5 degrees, which shows as 112.5.
        float maxAngle = 360 * 3 + item * anglePerItem;
        float timer = 0.0f;
        float animatorTimer = 3.0f;
        maxAngle -= startAngle;
        while (timer < animatorTimer)
        {
            // The curve is sampled on 0..1 across three seconds, so its shape sets the easing.
            float angle = maxAngle * animatorCurve.Evaluate(timer / animatorTimer);
            wheelImage.transform.eulerAngles = new Vector3(0, 0, angle + startAngle + 360f / (itemNum * 2));    //具体到什么角度停止
            timer += Time.deltaTime;
            yield return 0;
        }
        timer = 0;
        // The loop stops at the last frame before three seconds, so the exact end angle is set
        // here.
        wheelImage.transform.eulerAngles = new Vector3(0, 0, (maxAngle + startAngle + 360f / (itemNum * 2)));   //具体到什么角度停止

        startBtn.enabled = true;
    }


    /// <summary>
    /// Sends the typed code, the shared itme list and the label to the server module, which adds
    /// the redeemed award and refreshes the count.
    /// </summary>
    void OkBtnEvent()
    {
        string code = commandInpuField.text;
        if(code != null)
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);   //加载中
            servermodule.AskCommandInterfaceServer(code,itme,time);
        }

    }

    /// <summary>
    /// Destroys the WheelBtnLogic component handed in by the opener, then closes this panel.
    /// </summary>
    void ExitGame()
    {                                      //Close按钮
        //脱离该脚本
        Destroy(wheelBtnLogic.GetComponent<WheelBtnLogic>());
        UIManager.CloseUI(gameObject);
    }


}
