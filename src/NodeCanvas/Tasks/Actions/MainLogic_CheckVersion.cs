/*
 * Compares the channel id and server version from the login reply with the local plug config. Any
 * mismatch sends cVersionDif, otherwise cInitOver. Needs MainLogic_Init to have set gPlugData
 * first.
 */
namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-检测插件版本与服务器版本是否一致
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("检测版本")]
    public class MainLogic_CheckVersion : NodeCanvas.Framework.ActionTask
    {
        protected override void OnExecute()
        {
            jsondata_enter_plug_data data = MainLogic_Init.gPlugData;
            if (data.channel_id != GameConfig.gPlug_Conf.channel_id || data.server_version != GameConfig.gPlug_Conf.server_code_version)
                SendEvent(LogicMsg.cVersionDif);
            else
                SendEvent(LogicMsg.cInitOver);
        }
    }
}
