/*
 * On a tap, stores this role's info as the selected scene info and runs the shared entry check.
 */
using UnityEngine;

public class MapRole_Dragon : MapRoleTemp<MapRoleInfo_Dragon> {
    public override void OnClick() {
        Singleton<GlobalDataManager>.Instance.SetSelectSceneInfo<MapRoleInfo_Dragon>(mRoleInfo);
        CheckEnterScene();
    }
}
