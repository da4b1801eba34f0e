/*
 * Plug variant: loads plug resources, then sends cEnterPlug.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-加载插件资源
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("加载插件资源")]
    public class MainLogic_LoadPlugResource : MainLogic_LoadGameResource
    {
        protected override ResourceSource Source { get { return ResourceSource.plug; } }
        protected override string OverEvent { get { return LogicMsg.cEnterPlug; } }
    }
}
