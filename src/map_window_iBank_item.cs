/*
 * One row of the bank activity list. InitData stores the entry and shows its name. A pointer click
 * on the row opens the map_window_ibank_detail window and passes it the stored entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class map_window_iBank_item : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
    public Text titleText;

    private string act_num;

    private iBank_data ibdata;

    public void InitData(iBank_data data)
    {
        act_num = data.act_num;
        titleText.text = data.act_name;
        ibdata = data;
    }

    public void OnPointerClick(PointerEventData data)
    {
        OpenAcitivityDtailPanel();
    }

    private void OpenAcitivityDtailPanel()
    {
        MonoBehaviour.print("ibank item num:" + act_num);
        // The detail window is opened before InitData is called on its instance, so the entry goes
        // to the window just opened.
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_window_ibank_detail", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
        InstanceUI<map_window_ibank_detail>.Instance.InitData(ibdata);
    }
}
