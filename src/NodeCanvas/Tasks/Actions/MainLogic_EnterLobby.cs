/*
 * Releases the UI and destroys every root object of the active scene, then loads the lobby's logic
 * prefab named by the lowercased scene name from enter_scene_info. Unlike entering a game, it
 * notifies no state manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-进入大厅: 生成大厅的根物体(地图)
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("进入大厅")]
    public class MainLogic_EnterLobby : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            UIManager.OnReleaseUI();
            //进入大厅场景: 先卸载当前场景中的物体
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
                Object.Destroy(go);
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, SourceType.Logic, info.enter_scene_name.ToLower());
        }
    }
}
