/*
 * Opens the download progress panel for the current scene with the resource lists that
 * MainLogic_CheckGameResource found, and sends LoadEvent when the download completes. Subclasses
 * change only Source and LoadEvent. OnStop closes the panel.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-下载检测出的游戏资源
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("下载游戏资源")]
    public class MainLogic_DownGameResource : NodeCanvas.Framework.ActionTask
    {
        protected virtual ResourceSource Source { get { return ResourceSource.game; } }
        protected virtual string LoadEvent { get { return LogicMsg.cLoadGameResource; } }

        protected override void OnExecute()
        {
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            // The resource lists are static fields on the check task, so that task must have run
            // before this one in the graph.
            SingletonUI<DownProgressPanel>.Instance.Open("正在下载资源...{0}%", info.enter_scene_name, info.enter_scene_mould_id, Source,
                MainLogic_CheckGameResource.gDownGameResourceList, MainLogic_CheckGameResource.gGameResourceList_Config, null, () => SendEvent(LoadEvent));
        }

        protected override void OnStop()
        {
            SingletonUI<DownProgressPanel>.Instance.Close();
        }
    }
}
