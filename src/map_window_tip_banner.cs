/*
 * Once init gives it its window and ID, a click opens the details window for that ID and then
 * closes the tip window. A banner_id of -1 marks a banner that hasn't been initialized, and clicks
 * on it do nothing.
 */
using UnityEngine;

public class map_window_tip_banner : MonoBehaviour
{
    private map_window_tip tip_view = null;
    int banner_id=-1;
    public void init(map_window_tip tip,int bannerid)
    {
        Debug.Log("banner初始化完成");
        tip_view = tip;
        banner_id = bannerid;
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnChick);
    }
    public void OnChick()
    {
        if (banner_id != -1)
        {
            map_window_tip_details details_view = SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_tip_details>("map_window_tip_details", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
            details_view.init(banner_id);
            tip_view.button_exit();
        }
    }
    
}
