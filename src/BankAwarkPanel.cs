/*
 * Lets the player jump from this bank panel to the backpack. It first asks the server for the
 * user's status. GoToBackPack shows the loading panel and sends a DES-encrypted request with the
 * customer ID. _Bag_OK decrypts and parses the reply, opens the package window on page 2 and
 * closes this panel. It then rebinds the Content buttons to match the returned status. _Bag_Error
 * only closes the loading panel and logs.
 */
using UnityEngine;
using UnityEngine.UI;

//银行申请界面
public class BankAwarkPanel : SingletonBehaviour<BankAwarkPanel>
{
    public Button gotoBackpack;
    public Button exitButton;
    public GameObject bank_alreadyApply;
    Text mText;
    void Start()
    {
        // Both listeners are added once in Start, so each click on these buttons runs a single
        // handler.
        gotoBackpack.onClick.AddListener(GoToBackPack);
        exitButton.onClick.AddListener(ExitPanel);
    }
    void GoToBackPack()
    {
        // The loading panel opened here is closed in both _Bag_OK and _Bag_Error.
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/TorneRiaStatus?customerId", _Bag_OK, _Bag_Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);

    }

    void _Bag_OK(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string Decrypt_Data = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_User_State state = JsonUtility.FromJson<jsondata_User_State>(Decrypt_Data);

        // The package window is opened and set to page 2 before the switch below changes the
        // Content buttons.
        InstanceUI<map_window_mainui>.Instance.OnClickPackageBtn();
        SingletonBehaviour<Content>.Instance.buttonGroup.GetComponent<BagButtonItem>().InitPage(2);
        UIManager.CloseUI(gameObject);
        // The status is compared with UserState values cast to int. A status matching none of the
        // three cases leaves the buttons as they were.
        switch (state.result.status)
        {
            case (int)UserState.NotBinding:

                // RemoveAllListeners comes before AddListener so that repeated visits do not stack
                // duplicate handlers on the same button.
                SingletonBehaviour<Content>.Instance._00.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._00.onClick.AddListener(SingletonBehaviour<Content>.Instance._00method);
                SingletonBehaviour<Content>.Instance._00Text.text = "查看详情";

                break;
            case (int)UserState.None:

                SingletonBehaviour<Content>.Instance._00Text.text = "查看详情";
                SingletonBehaviour<Content>.Instance._01.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._01.onClick.AddListener(SingletonBehaviour<Content>.Instance._01method);


                break;
            // Only the Qualified status binds all three buttons, _00, _01 and _02.
            case (int)UserState.Qualified:
                SingletonBehaviour<Content>.Instance._00Text.text = "已通过";
                SingletonBehaviour<Content>.Instance._00.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._00.onClick.AddListener(SingletonBehaviour<Content>.Instance._00method);
                SingletonBehaviour<Content>.Instance._01.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._01.onClick.AddListener(SingletonBehaviour<Content>.Instance._01method);

                SingletonBehaviour<Content>.Instance._02.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._02.onClick.AddListener(SingletonBehaviour<Content>.Instance._02method);
                break;

        }


    }

    void _Bag_Error(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // On failure the panel stays open and the user sees no message.
        Debug.LogError("run here");
    }


    void ExitPanel()
    {
        UIManager.CloseUI(gameObject);
    }
}
