/*
 * On a tap, logs "museum" plus the id, opens the introduce window and passes the role's desc to
 * its SetIcon. Roles not of type 1 show their name on nameTM at each update.
 */
using UnityEngine;

public class MapRole_Museum : MapRoleTemp<MapRoleInfo_Shop> {
    public TextMesh nameTM;
    public override void OnClick() {
        print("====== museum click");
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("museum" + mRoleInfo.id);
        Debug.Log("=====================================================" + mRoleInfo.name);
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_window_introduce",ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
        InstanceUI<map_window_introduce>.Instance.SetIcon(mRoleInfo.desc);
    }
    public override void OnUpdate() {
        base.OnUpdate();
        // Type 1 keeps the prefab's own label.
        if(mRoleInfo.type != 1){
            nameTM.text = mRoleInfo.name;
        }
    }
}
