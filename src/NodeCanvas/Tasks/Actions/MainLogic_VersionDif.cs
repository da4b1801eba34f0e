/*
 * Shows a version-mismatch notice whose only callback exits the plug. No event is sent and the
 * action is not ended, so the flow stays in this task.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-版本不一致: 提示后退出
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("版本不一致")]
    public class MainLogic_VersionDif : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            SingletonUI<NoticePanel>.Instance.Open("版本不一致,请更新后重试!", SingletonBehaviour<GlobalManager>.Instance.ExitPlug);
        }
    }
}
