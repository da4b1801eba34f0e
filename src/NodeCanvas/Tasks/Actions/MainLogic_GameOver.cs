/*
 * Releases the UI, destroys every root object, unloads the game's resource bundles and tells the
 * plug state manager the game ended. It then restores the lobby scene info saved at login and
 * routes on to the lobby or the plug.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-游戏结束: 释放游戏界面和资源, 按返回类型回到大厅(0 直接进入大厅, 其他先检测大厅资源)
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("游戏结束")]
    public class MainLogic_GameOver : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            UIManager.OnReleaseUI();
            //离开游戏场景: 游戏根物体以及游戏在场景中生成的其他物体
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
                Object.Destroy(go);
            SingletonBehaviour<ResourceManager>.Instance.ReleaseResourceBundle(ResourceSource.game);
            SingletonBehaviour<PlugStateManager>.Instance.OnExitGame();

            // return_type must be read before SetEnterSceneInfo replaces enter_scene_info with the
            // lobby info, or the lobby's value would be read.
            int return_type = Singleton<GlobalDataManager>.Instance.enter_scene_info.return_type;
            Singleton<GlobalDataManager>.Instance.SetEnterSceneInfo(MainLogic_Init.gLobbySceneInfo);
            // Only 0 goes straight to cEnterLobby, and any other value sends cEnterPlug.
            SendEvent(return_type == 0 ? LogicMsg.cEnterLobby : LogicMsg.cEnterPlug);
        }
    }
}
