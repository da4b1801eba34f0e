/*
 * On a tap, stores this role's info as the selected scene info and runs the shared entry check.
 */
using UnityEngine;

public class MapRole_Qiu : MapRoleTemp<MapRoleInfo_Qiu> {
    public override void OnClick() {
        Singleton<GlobalDataManager>.Instance.SetSelectSceneInfo<MapRoleInfo_Qiu>(mRoleInfo);
        CheckEnterScene();
    }
}
