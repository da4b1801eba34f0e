/*
 * Opens the load progress panel for Source and sends OverEvent when loading completes; OnStop
 * closes the panel. The lobby and plug variants override only these two properties.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-加载游戏资源
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("加载游戏资源")]
    public class MainLogic_LoadGameResource : NodeCanvas.Framework.ActionTask
    {
        protected virtual ResourceSource Source { get { return ResourceSource.game; } }
        protected virtual string OverEvent { get { return LogicMsg.cEnterGame; } }

        protected override void OnExecute()
        {
            SingletonUI<LoadProgressPanel>.Instance.Open("正在加载资源...{0}%", Source, () => SendEvent(OverEvent));
        }

        protected override void OnStop()
        {
            SingletonUI<LoadProgressPanel>.Instance.Close();
        }
    }
}
