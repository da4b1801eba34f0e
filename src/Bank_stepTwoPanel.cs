/*
 * Panel whose activate button sends a DES-encrypted activation request for the current customer
 * with article id 140002. When the reply flag is "1", it marks itself activated and wires
 * Content's _02 button. On a network error it shows a notice whose retry sends the same request
 * again. Content opens this panel, fills bankText and, for some statuses, disables jihuoButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_stepTwoPanel : SingletonBehaviour<Bank_stepTwoPanel>
{
    public Button jihuoButton;

    public Button exitButton;

    public Text mText;

    public Text bankText;

    private void Start()
    {
        jihuoButton.onClick.AddListener(_jihuo);
        exitButton.onClick.AddListener(ExitPanel);
    }

    private void _jihuo()
    {
        // The parameter names after '?' line up in order with the trailing arguments, the customer
        // id and then 140002.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/usrActivation?customerId;articleId", OK, Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, 140002);
    }

    private void OK(HttpRespondData data)
    {
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        GetPrize getPrize = JsonUtility.FromJson<GetPrize>(json);
        if (string.Equals(getPrize.flag, "1"))
        {
            mText.text = "已激活";
            // Disabling the Button component rather than its GameObject keeps the button visible
            // while it ignores clicks.
            jihuoButton.enabled = false;
            SingletonBehaviour<Content>.Instance._02.onClick.RemoveAllListeners();
            SingletonBehaviour<Content>.Instance._02.onClick.AddListener(SingletonBehaviour<Content>.Instance._02method);
            SingletonBehaviour<Content>.Instance._02image.gameObject.SetActive(false);
            SingletonBehaviour<Content>.Instance._02.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
        }
    }

    private void Error(HttpRespondData data)
    {
        Debug.LogError("run here");
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", _jihuo);
    }

    private void ExitPanel()
    {
        UIManager.CloseUI(gameObject);
    }
}
