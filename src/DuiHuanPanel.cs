/*
 * Shows how many of each of four dogs the player owns and then brings up the exchange list. Open
 * calls Message_BagList, which resets every count and ownership flag before requesting the
 * player's articles. MessageOK takes each backpack of type "1", and message_DogNum maps the four
 * dog article ids to the red, yellow, blue and green slots before activating DuihuanList.
 * DuiHuanDetailPanel reads hasDogList through GetHasDogList. The back button hides the panel by
 * scaling it to zero and asks DuiHuanLogic to close it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DuiHuanPanel : InstanceUI<DuiHuanPanel>
{

    public Button backBtn;
    List<jsondata_backpack_data> jbdata = new List<jsondata_backpack_data>();
    public Text redDogNum;
    public Text yellowDogNum;
    public Text blueDogNum;
    public Text greenDogNum;
    public GameObject goDuihuan;
    /// <summary>
    /// Incremented once for each dog entry with a nonzero quantity. Only DidclickBackBtn resets it
    /// to 0.
    /// </summary>
    private int dogNotZero = 0;
    /// <summary>
    /// Static, so the last parsed bag response is shared by every instance.
    /// </summary>
    public static jsondata_bag jsondataBag;
    /// <summary>
    /// Slot order is red, yellow, blue, green. GetHasDogList hands out this same list instance, so
    /// a later refresh is visible to whoever holds it.
    /// </summary>
    private List<bool> hasDogList = new List<bool>() {false,false,false,false };
    
    protected override void DoStart()
    {
        Init();
    }

    private void Init()
    {
        backBtn.onClick.AddListener(DidclickBackBtn);
    }

    public List<bool> GetHasDogList()
    {

        return hasDogList;
    }

    /// <summary>
    /// goDuihuan must carry a DuihuanList component.
    /// </summary>
    private void createDuihuanList()
    {
        goDuihuan.SetActive(true);
        goDuihuan.GetComponent<DuihuanList>().ShowDuiHuanList();
    }

    public void Open()
    {
        Message_BagList();

    }

    /// <summary>
    /// For entries 110001 with quantity 3 and 110003 with quantity 0, red shows "3" and
    /// hasDogList[0] becomes true, while blue keeps the "0" and false set by Message_BagList.
    /// Article ids other than the four are ignored.
    /// </summary>
    private void message_DogNum()
    {
        for (int i = 0; i < jbdata.Count; i++)
        {
            switch (jbdata[i].articleid)
            {
                case "110001":

                    if (jbdata[i].articleQy!=0)
                    {
                        hasDogList[0] = true;
                        redDogNum.text = jbdata[i].articleQy.ToString();
                        dogNotZero++;
                    }
                  
                    break;

                case "110002":

                    if (jbdata[i].articleQy!=0)
                    {
                        yellowDogNum.text = jbdata[i].articleQy.ToString();
                        hasDogList[1] = true;
                        dogNotZero++;
                    }

                    break;

                case "110003":

                    if (jbdata[i].articleQy!=0)
                    {
                        blueDogNum.text = jbdata[i].articleQy.ToString();
                        hasDogList[2] = true;
                        dogNotZero++;
                    }

                    break;

                case "110004":

                    if (jbdata[i].articleQy!=0)
                    {
                        greenDogNum.text = jbdata[i].articleQy.ToString();
                        hasDogList[3] = true;
                        dogNotZero++;
                    }
                    break;
            }
        }

        createDuihuanList();
    }

    /// <summary>
    /// The flags and texts are cleared before the request, so a dog that is missing from the
    /// response shows 0.
    /// </summary>
    public void Message_BagList()
    {

        //清空小狗数量
        for (int i = 0; i < hasDogList.Count; i++)
        {
            hasDogList[i] = false;
        }

        redDogNum.text = "0";
        yellowDogNum.text = "0";
        blueDogNum.text = "0";
        greenDogNum.text = "0";

        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);
        MessageManager.Instance.HttpSend("/game/getUserArticleid?customerId", MessageOK, MessageError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    /// <summary>
    /// When the flag is not "1", the handler only closes the loading panel.
    /// </summary>
    private void MessageOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("data" + json);
        jsondataBag = JsonUtility.FromJson<jsondata_bag>(json);
        if (jsondataBag.flag == "1")
        {
            for (int i = 0; i < jsondataBag.result.Count; i++)
            {
                jsondata_backpack pd = jsondataBag.result[i];
                if (pd.backpackType == "1")
                {
                    jbdata = pd.backpacklist;
                    message_DogNum();
                }
            }
        }
    }

    /// <summary>
    /// The retry calls Message_BagList again, which resets the counts once more.
    /// </summary>
    private void MessageError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_BagList, () => { SingletonUI<NoticePanel>.Instance.Close(); });
    }

    /// <summary>
    /// The panel is hidden by scaling rather than by deactivating it, and then DuiHuanLogic closes
    /// it.
    /// </summary>
    private void DidclickBackBtn()
    {
        dogNotZero = 0;
        transform.localScale = Vector3.zero;
        InstanceBehaviour<DuiHuanLogic>.Instance.DeleteShopUI();
    }
}
