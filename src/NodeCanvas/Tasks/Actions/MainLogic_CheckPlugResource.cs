/*
 * Plug variant of the resource check: it keeps MainLogic_CheckGameResource's logic and only swaps
 * in the plug source and the plug download and load events.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-检测插件资源是否更新
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("检测插件资源是否更新")]
    public class MainLogic_CheckPlugResource : MainLogic_CheckGameResource
    {
        protected override ResourceSource Source { get { return ResourceSource.plug; } }
        protected override string DownEvent { get { return LogicMsg.cDownPlugResource; } }
        protected override string LoadEvent { get { return LogicMsg.cLoadPlugResource; } }
    }
}
