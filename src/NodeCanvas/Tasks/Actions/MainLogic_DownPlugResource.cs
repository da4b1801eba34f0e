/*
 * Plug variant: downloads plug resources and, when done, sends the event that loads them.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-下载检测出的插件资源
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("下载插件资源")]
    public class MainLogic_DownPlugResource : MainLogic_DownGameResource
    {
        protected override ResourceSource Source { get { return ResourceSource.plug; } }
        protected override string LoadEvent { get { return LogicMsg.cLoadPlugResource; } }
    }
}
