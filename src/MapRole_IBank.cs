/*
 * Map role for the bank. A click logs, records the operation as "bank" followed by this role's id,
 * and opens the Map_window_iBank list window on the top layer.
 */
using UnityEngine;

public class MapRole_IBank : MapRoleTemp<MapRoleInfo_Shop>
{
    public override void OnClick()
    {
        UnityEngine.MonoBehaviour.print("====== i bank ");
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("bank" + this.mRoleInfo.id);
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("Map_window_iBank", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
    }
}
