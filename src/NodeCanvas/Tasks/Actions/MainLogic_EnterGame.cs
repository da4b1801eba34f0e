/*
 * Releases the UI and destroys every root object of the active scene. It then loads the game's
 * logic prefab, named by the lowercased scene name from enter_scene_info, and tells the plug state
 * manager that the game has begun.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-进入游戏: 关闭大厅, 生成游戏的根物体
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("进入游戏")]
    public class MainLogic_EnterGame : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            UIManager.OnReleaseUI();
            //离开大厅场景: 大厅根物体以及场景中的其他物体
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
                Object.Destroy(go);
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, SourceType.Logic, info.enter_scene_name.ToLower());
            SingletonBehaviour<PlugStateManager>.Instance.OnEnterGame();
        }
    }
}
