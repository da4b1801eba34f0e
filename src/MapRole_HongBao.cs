/*
 * On a tap, logs a ClickPactet operation, stores this role's info as the selected scene info and
 * runs the shared entry check.
 */
using UnityEngine;

public class MapRole_HongBao : MapRoleTemp<MapRoleInfo_HongBao> {
    public override void OnClick() {
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate(OperateType.ClickPactet);
        Singleton<GlobalDataManager>.Instance.SetSelectSceneInfo<MapRoleInfo_HongBao>(mRoleInfo);
        CheckEnterScene();
    }
}
