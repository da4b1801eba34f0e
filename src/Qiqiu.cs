/// <summary>
/// Map role that, when clicked, stores its MapRole_qiqiu info as the selected scene info and then
/// calls CheckEnterScene.
/// </summary>
public class Qiqiu : MapRoleTemp<MapRole_qiqiu>
{
    public Qiqiu() { }
    public override void OnClick()
    {
        Singleton<GlobalDataManager>.Instance.SetSelectSceneInfo<MapRole_qiqiu>(mRoleInfo);//设定选定的场景信息
        CheckEnterScene();
    }
}
