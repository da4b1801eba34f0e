using UnityEngine;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-进入大厅: 生成大厅的根物体(地图)
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("进入大厅")]
    public class MainLogic_EnterLobby : NodeCanvas.Framework.ActionTask
    {
        public static GameObject gLobbyRoot = null;

        protected override void OnExecute()
        {
            UIManager.OnReleaseUI();
            if (gLobbyRoot != null)
                Object.Destroy(gLobbyRoot);
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            gLobbyRoot = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, SourceType.Logic, info.enter_scene_name.ToLower());
        }
    }
}
