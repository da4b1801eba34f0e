/*
 * Detail window for one bank activity. InitData stores the activity and requests bankDetail with
 * the customer id, the activity number and the current longitude and latitude. On flag "1", it
 * fills the description and time range, keeps loc for the description button, and loads the title
 * icon unless the icon value is "0". The back button closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class map_window_ibank_detail : InstanceUI<map_window_ibank_detail> 
{
    public Button backButton;
    public Button descButton;
    public Text descText;
    public Text timeText;
    public Image titleImage;
    private iBank_data data;
    /// <summary>
    /// Holds result.loc from the last successful response. The description button shows it, and it
    /// stays null until such a response arrives.
    /// </summary>
    private string logString;

    protected  override void DoStart()
    {
        backButton.onClick.AddListener(OnClickBackBtn);
        descButton.onClick.AddListener(OnClickDescBtn);
    }

    

    void OnClickBackBtn()
    {
        UIManager.CloseUI(gameObject);
            
    }
    void OnClickDescBtn()
    {
        SingletonUI<NoticePanel>.Instance.Open(logString);
    }

    /// <summary>
    /// data must be set here before the request, which reads act_num from it.
    /// </summary>
    public void InitData(iBank_data _data)
    {
        data = _data;
        Message_iBankActivetyDesc();
    }

    void Message_iBankActivetyDesc()
    {
        SingletonUI<LoadingPanel>.Instance.Open(String.Empty, 0);
        MessageManager.Instance.HttpSend("/game/bankDetail?customerId;actID;longitude;latitude", MessageiBankDescOK, MessageiBankDescError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID,data.act_num,LocationManager.gLocation.longitude,LocationManager.gLocation.latitude);
    }

    /// <summary>
    /// When the flag is not "1", every displayed field stays unchanged.
    /// </summary>
    private void MessageiBankDescOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
                iBank_detail_datas item = JsonUtility.FromJson<iBank_detail_datas>(json);
                if (item.flag =="1")
                {
                    descText.text = item.result.act_describe;
                    timeText.text = item.result.time_range;
                    logString = item.result.loc;
                    // An icon value of "0" skips loading, so the previous sprite remains.
                    if (item.result.act_icon != "0")
                    {
                        SetIcon(item.result.act_icon);  
                    }
        }
    }

    private void MessageiBankDescError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // The retry reads the location again at the moment it is pressed.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!",Message_iBankActivetyDesc,()=> {  SingletonUI<NoticePanel>.Instance.Close(); });
    }

    /// <summary>
    /// A missing texture leaves titleImage's sprite unchanged.
    /// </summary>
    void SetIcon(string textureName)
    {
      
        Texture2D texture = ResourceManager.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName, false);
        if (texture != null)
        {
            titleImage.sprite = (Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.0f, 0.0f)));
        }
    }
}
