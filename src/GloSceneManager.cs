/*
 * Stores the scene entry info in GlobalDataManager before sending the logic event, so whatever
 * handles that event can read it.
 */
using UnityEngine;

/// <summary>
/// 场景切换管理: 记录要进入的场景信息, 并通知逻辑状态机进入
/// </summary>
public class GloSceneManager : SingletonBehaviour<GloSceneManager>
{
    public void EnterScene(enter_scene_info info, SceneType type)
    {
        Singleton<GlobalDataManager>.Instance.SetEnterSceneInfo(info);
        // Any type other than Game sends the lobby event.
        SingletonBehaviour<LogicManager>.Instance.SentEvent(type == SceneType.Game ? LogicMsg.cEnterGame : LogicMsg.cEnterLobby);
    }
}
