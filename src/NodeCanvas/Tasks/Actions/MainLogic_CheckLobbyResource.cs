/*
 * Lobby variant of the resource check: it keeps MainLogic_CheckGameResource's logic and only swaps
 * in the lobby source and the lobby download and load events.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-检测大厅资源是否更新
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("检测大厅资源是否更新")]
    public class MainLogic_CheckLobbyResource : MainLogic_CheckGameResource
    {
        protected override ResourceSource Source { get { return ResourceSource.lobby; } }
        protected override string DownEvent { get { return LogicMsg.cDownLobbiesResource; } }
        protected override string LoadEvent { get { return LogicMsg.cLoadLobbyResource; } }
    }
}
