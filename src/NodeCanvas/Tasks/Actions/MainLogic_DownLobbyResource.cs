/*
 * Lobby variant: downloads lobby resources and, when done, sends the event that loads them.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-下载检测出的大厅资源
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("下载大厅资源")]
    public class MainLogic_DownLobbyResource : MainLogic_DownGameResource
    {
        protected override ResourceSource Source { get { return ResourceSource.lobby; } }
        protected override string LoadEvent { get { return LogicMsg.cLoadLobbyResource; } }
    }
}
