/*
 * On a tap, opens the introduce window with the role's desc. Unlike Mall and Museum, it refreshes
 * the name label on every update whatever the type.
 */
using UnityEngine;

public class MapRole_Shop : MapRoleTemp<MapRoleInfo_Shop> {
    public TextMesh nameTM;
    public override void OnClick() {
        print("======== shop");
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_window_introduce",ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
        InstanceUI<map_window_introduce>.Instance.SetIcon(mRoleInfo.desc);
    }
    public override void OnUpdate() {
		base.OnUpdate ();
        nameTM.text = mRoleInfo.name;
    }
}
