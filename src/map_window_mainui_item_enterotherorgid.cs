/*
 * Writes its configured scene ID into the global user info before sending the "EnterInit" event,
 * so the ID is already set when the event is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_window_mainui_item_enterotherorgid : MonoBehaviour
{
    public int enterSceneID;
    public Button button;
    // Use this for initialization
    void Start()
    {
        button.onClick.AddListener(OnButtonClick);
    }
    void OnButtonClick()
    {
        Singleton<GlobalDataManager>.Instance.global_user_info.enterSceneID = enterSceneID;
        SingletonBehaviour<LogicManager>.Instance.SentEvent("EnterInit");
    }
}
