/*
 * On a tap, records a "baoxiang" operation and then calls ClickBox on the testButton component of
 * the same object.
 */
using UnityEngine;

public class MapRole_BaoXiang : MapRoleTemp<MapRoleInfo_HongBao> {
    public override void OnClick() {
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("baoxiang");
        GetComponent<testButton>().ClickBox();
    }
}
