/*
 * Lobby variant: loads lobby resources, then sends cEnterLobby.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-加载大厅资源
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("加载大厅资源")]
    public class MainLogic_LoadLobbyResource : MainLogic_LoadGameResource
    {
        protected override ResourceSource Source { get { return ResourceSource.lobby; } }
        protected override string OverEvent { get { return LogicMsg.cEnterLobby; } }
    }
}
