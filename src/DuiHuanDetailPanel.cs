/*
 * Lets the player pick which owned dogs to spend on one exchange tier, where duiHuanIndex is both
 * the number of dogs required and the position of the award id. ShowDuiHuanDetail reads
 * DuiHuanPanel's ownership flags to turn off buttons for dogs the player lacks, and the four
 * toggle handlers keep the selection within the quota. Confirming sends useAward first, and only
 * when that returns flag "1" does it send minusGogs with the selected dog ids. A successful
 * deduction shows a notice whose callback reloads the bag and closes this panel. Network errors
 * offer a retry of the step that failed.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DuiHuanDetailPanel : SingletonUI<DuiHuanDetailPanel>
{

    public Button redDogBtn;
    public Image redDog;
    public Image redPoint;
    public Button yellowDogBtn;
    public Image yellowDog;
    public Image yellowPoint;
    public Button blueDogBtn;
    public Image blueDog;
    public Image bluePoint;
    public Button greenDogBtn;
    public Image greenDog;
    public Image greenPoint;
    /// <summary>
    /// Index 2 holds the failure message and index 3 the success message, as read by the response
    /// handlers.
    /// </summary>
    public List<string> notiStr = new List<string>();
    /// <summary>
    /// Entries 0 to 3 are sent as dog ids for the selected slots, and entry duiHuanIndex-1 is sent
    /// as the award article id.
    /// </summary>
    public List<string> idStr = new List<string>();
    public Button okBtn;
    public Button cancelBtn;
    public Text descText;
    /// <summary>
    /// Count of dogs that must be selected, taken from the 1-based item index: an index of 2 means
    /// exactly two dogs.
    /// </summary>
    private int duiHuanIndex = 0;
    /// <summary>
    /// Kept equal to the number of true entries in duihuanArr by the toggle handlers.
    /// </summary>
    private int selectCount = 0;
    /// <summary>
    /// Selection flags in slot order red, yellow, blue, green, matching the order of DuiHuanPanel's
    /// hasDogList.
    /// </summary>
    private List<bool> duihuanArr= new List<bool>(){false,false,false,false};
    private List<string> duihuanIdArr = new List<string>();
    /// <summary>
    /// Needs at least as many buttons as hasDogList has entries, in the same slot order, or
    /// ShowDuiHuanDetail indexes past its end.
    /// </summary>
    public List<Button> doggroups = new List<Button>();
    /// <summary>
    /// Buttons of owned dogs, which are re-enabled each time any dog is deselected.
    /// </summary>
    private List<Button> canSelectDogs = new List<Button>();

    protected override void DoStart()
    {
        Init();
    }

    private void Init()
    {
        redDogBtn.onClick.AddListener(RedDogBtnClick);
        yellowDogBtn.onClick.AddListener(YellowDogBtnClick);
        blueDogBtn.onClick.AddListener(BlueDogBtnClick);
        greenDogBtn.onClick.AddListener(GreenDogBtnClick);
        okBtn.onClick.AddListener(OkBtnClick);
        cancelBtn.onClick.AddListener(CancelBtnClick);
    }

    /// <summary>
    /// hasDogList is the live list from DuiHuanPanel, so it reflects the last bag response. Setting
    /// Button.enabled to false stops that button from receiving clicks.
    /// </summary>
    public void ShowDuiHuanDetail(string descstr,int index)
    {
        duiHuanIndex = index;
        List<bool> haslist = InstanceUI<DuiHuanPanel>.Instance.GetHasDogList();
        print("duihuanindex:"+duiHuanIndex);
        for (int i = 0; i < haslist.Count; i++)
        {
            if (haslist[i]==false)
            {
                doggroups[i].enabled = false;
            }
            else
            {
                canSelectDogs.Add(doggroups[i]);
            }
        }

        descText.text = descstr;
    }

    /// <summary>
    /// All four colour handlers follow this pattern: the quota check, then the toggle, the count
    /// update, and the swap between full and faded icons.
    /// </summary>
    private void RedDogBtnClick()
    {
        if (CheckDogBtnCanClick(0)==false)
        {
            return;
        }

        // With a quota of 2 and two dogs already chosen, a third dog is rejected by the check
        // above, while either chosen dog can still be toggled off.
        duihuanArr[0] = !duihuanArr[0];
        if (duihuanArr[0])
        {
            selectCount++;
            SetIcon(redDog, "reddog");
            SetIcon(redPoint, "pointyes");
        }
        else
        {
            selectCount--;
            SetIcon(redDog, "reddogfade");
            SetIcon(redPoint, "pointno");
            for (int i = 0; i < canSelectDogs.Count; i++)
            {
                canSelectDogs[i].enabled = true;
            }
        }
    }

    private void YellowDogBtnClick()
    {
        if (CheckDogBtnCanClick(1) == false)
        {
            return;
        }

        duihuanArr[1] = !duihuanArr[1];
        if (duihuanArr[1])
        {
            selectCount++;
            SetIcon(yellowDog, "yellowdog");
            SetIcon(yellowPoint, "pointyes");
        }
        else
        {
            selectCount--;
            SetIcon(yellowDog, "yellowdogfade");
            SetIcon(yellowPoint, "pointno");
            for (int i = 0; i < canSelectDogs.Count; i++)
            {
                canSelectDogs[i].enabled = true;
            }
        }
    }

    private void BlueDogBtnClick()
    {
        if (CheckDogBtnCanClick(2) == false)
        {
            return;
        }

        duihuanArr[2] = !duihuanArr[2];
        if (duihuanArr[2])
        {
            selectCount++;
            SetIcon(blueDog, "bluedog");
            SetIcon(bluePoint, "pointyes");
        }
        else
        {
            selectCount--;
            SetIcon(blueDog, "bluedogfade");
            SetIcon(bluePoint, "pointno");
            for (int i = 0; i < canSelectDogs.Count; i++)
            {
                canSelectDogs[i].enabled = true;
            }
        }
    }

    private void GreenDogBtnClick()
    {
        if (CheckDogBtnCanClick(3) == false)
        {
            return;
        }

        duihuanArr[3] = !duihuanArr[3];
        if (duihuanArr[3])
        {
            selectCount++;
            SetIcon(greenDog, "greendog");
            SetIcon(greenPoint, "pointyes");
        }
        else
        {
            selectCount--;
            SetIcon(greenDog, "greendogfade");
            SetIcon(greenPoint, "pointno");
            for (int i = 0; i < canSelectDogs.Count; i++)
            {
                canSelectDogs[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// Allows any click while below quota, and only deselection once the quota is reached. For
    /// example, with a quota of 1 and selectCount at 1, slot i passes only if duihuanArr[i] is
    /// already true.
    /// </summary>
    private bool CheckDogBtnCanClick(int i)
    {
        if (selectCount < duiHuanIndex)
        {
            return true;
        }

        if (duihuanArr[i])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires exactly the quota, so an incomplete selection never reaches the server.
    /// </summary>
    private void OkBtnClick()
    {
        if (selectCount != duiHuanIndex)
        {
            SingletonUI<NoticePanel>.Instance.Open("请选择需要用于兑换奖品的小狗！");
            return;
        }
        Message_UseAward();
    }

    private void CancelBtnClick()
    {
        UIManager.CloseUI(gameObject);
    }

    /// <summary>
    /// A missing texture leaves the current sprite in place. The sprite covers the whole texture
    /// with its pivot at the bottom-left corner.
    /// </summary>
    private void SetIcon(Image targetImage, string textureName)
    {

        Texture2D texture = ResourceManager.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName, false);
        if (texture != null)
        {
            targetImage.sprite = (Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.0f, 0.0f)));
        }
    }

    //减去小狗
    private void Message_MinusDogs()
    {
        // The loading panel stays open until MessageMinusOK or MessageMinusError closes it.
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);

        //获得存放小狗的背包索引数组
        string passstr =string.Empty;
        // With slots 0 and 2 selected, this builds idStr[0] + ";" + idStr[2] + ";". Only the last
        // slot is added without a separator.
        for (int i = 0; i < duihuanArr.Count; i++)
        {
            print(i+":"+ duihuanArr[i]);
            if (duihuanArr[i])
            {
                if (i == duihuanArr.Count-1)
                {
                    passstr += idStr[i];
                }
                else
                {
                    passstr = passstr+ idStr[i] + ";";
                }
            }
        }

        // Strips the trailing separator, giving "id0;id2" for the example above, before the ids
        // are sent with the customer id.
        passstr = passstr.TrimEnd(';');
        print("msg str:"+ passstr);

        //发送/util/minusGogs
        MessageManager.Instance.HttpSend("/util/minusGogs?customerId;articleid", MessageMinusOK, MessageMinusError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, passstr);
    }

    /// <summary>
    /// The decrypted DES response is treated as success only when flag is "1". On success, the
    /// notice's callback runs DuiHuanFinish.
    /// </summary>
    private void MessageMinusOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("minus check data" + json);
        jsondata_duihuan_checkanduse item = JsonUtility.FromJson<jsondata_duihuan_checkanduse>(json);
        if (item.flag == "1")
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            //弹出领取成功信息
            SingletonUI<NoticePanel>.Instance.Open(notiStr[3], DuiHuanFinish);
        }
        else
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            SingletonUI<NoticePanel>.Instance.Open(notiStr[2],()=> {  SingletonUI<NoticePanel>.Instance.Close(); });
        }
    }

    /// <summary>
    /// A retry runs only the deduction again with the current selection, because useAward already
    /// succeeded before this request was sent.
    /// </summary>
    private void MessageMinusError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_MinusDogs, () => {   SingletonUI<NoticePanel>.Instance.Close(); });
    }

    /// <summary>
    /// Logs the award id, then sends the same request as Message_UseAward.
    /// </summary>
    private void duihuanAward()
    {
        print("dui huan award:" + idStr[duiHuanIndex-1]);
        Message_UseAward();
    }

    /// <summary>
    /// duiHuanIndex must be at least 1, because the award id is read from idStr[duiHuanIndex-1].
    /// </summary>
    private void Message_UseAward()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);
        MessageManager.Instance.HttpSend("/util/useAward?customerId;articleid", MessageUseOK, MessageUseError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, idStr[duiHuanIndex-1]);
    }

    /// <summary>
    /// Flag "1" chains into the dog deduction, which opens the loading panel again for its own
    /// request.
    /// </summary>
    private void MessageUseOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("dh check data" + json);
        jsondata_duihuan_checkanduse item = JsonUtility.FromJson<jsondata_duihuan_checkanduse>(json);
        if (item.flag == "1")
        {
            Message_MinusDogs();
        }
        else
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            SingletonUI<NoticePanel>.Instance.Open(notiStr[2], () => { SingletonUI<NoticePanel>.Instance.Close(); });
        }
    }

    /// <summary>
    /// A retry sends useAward again with the same award id.
    /// </summary>
    private void MessageUseError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_UseAward, () => { SingletonUI<NoticePanel>.Instance.Close(); });
    }

    /// <summary>
    /// Message_BagList resets and reloads the dog counts, and that reload rebuilds the exchange
    /// list.
    /// </summary>
    private void DuiHuanFinish()
    {
        //刷新背包信息
        InstanceUI<DuiHuanPanel>.Instance.Message_BagList();
        UIManager.CloseUI(gameObject);
    }
}
