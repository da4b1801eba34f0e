using UnityEngine;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-进入游戏: 关闭大厅, 生成游戏的根物体
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("进入游戏")]
    public class MainLogic_EnterGame : NodeCanvas.Framework.ActionTask
    {
        public static GameObject gGameRoot = null;

        protected override void OnExecute()
        {
            UIManager.OnReleaseUI();
            if (MainLogic_EnterLobby.gLobbyRoot != null)
                Object.Destroy(MainLogic_EnterLobby.gLobbyRoot);
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            gGameRoot = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, SourceType.Logic, info.enter_scene_name.ToLower());
            SingletonBehaviour<PlugStateManager>.Instance.OnEnterGame();
        }
    }
}
