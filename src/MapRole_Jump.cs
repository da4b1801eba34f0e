/*
 * On a tap, stores the plain base info as the selected scene info and runs the shared entry check.
 */
using UnityEngine;

public class MapRole_Jump : MapRoleTemp<MapRoleBaseInfo> {
    public override void OnClick() {
        Singleton<GlobalDataManager>.Instance.SetSelectSceneInfo<MapRoleBaseInfo>(mRoleInfo);
        CheckEnterScene();
    }
}
