/*
 * NodeCanvas action that decides whether a scene's resource bundles must be downloaded before
 * loading. It shows a loading panel. When bundles are not downloaded, it sends the load event at
 * once. Otherwise it fetches the scene's config.txt from the network and compares its keys with
 * the locally cached copy. It sends the download event if any bundle is new and the load event if
 * none is. The missing bundles and the raw config bytes stay in static fields for the next step,
 * and subclasses can override Source and the two events to run the same check for other resource
 * sources.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-检测游戏资源是否更新
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("检测游戏资源是否更新")]
    public class MainLogic_CheckGameResource : NodeCanvas.Framework.ActionTask
    {
        /// <summary>
        /// Bundles missing locally. The list is rebuilt on every successful fetch and read by later
        /// tasks through this static field.
        /// </summary>
        public static List<Data_Bundle> gDownGameResourceList = new List<Data_Bundle>();
        /// <summary>
        /// Raw bytes of the last fetched network config, set before the event is sent.
        /// </summary>
        public static byte[]    gGameResourceList_Config = null;

        /// <summary>
        /// 检测的资源来源, 以及需要下载/直接加载时发送的事件
        /// </summary>
        protected virtual ResourceSource Source { get { return ResourceSource.game; } }
        protected virtual string DownEvent { get { return LogicMsg.cDownGameResource; } }
        protected virtual string LoadEvent { get { return LogicMsg.cLoadGameResource; } }

        protected override void OnExecute()
        {
            SingletonUI<LoadingPanel2>.Instance.Open("检测游戏资源...", 1);

            if (ResourcesHelper.IsDownloadBundle())
            {
                //获取网络资源配置
                NetGetResourceConfig();
           }

            else
            {
                SendEvent(LoadEvent);
            }
        }
        protected override void OnStop()
        {
            SingletonUI<LoadingPanel2>.Instance.Close();
        }
        void NetGetResourceConfig()
        {
            // The path comes from the current enter_scene_info, so that record must be set before
            // this task runs.
            string path = ResourcesHelper.GetResourcePath(Source, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, "config.txt", ResourceLocation.Net);
            SingletonBehaviour<MessageManager>.Instance.SendMsg(path, NetResourceConfig_OK, NetResourceConfig_Fail);
        }

        void NetResourceConfig_OK(WWW www)
        {
            gDownGameResourceList.Clear();
            // Bundles are matched by key only. An entry present on both sides is never queued,
            // whatever its other fields hold.
            Dictionary<string, Data_Bundle> net_bundles = ReadTable.Read<Dictionary<string, Data_Bundle>>(www.text);
            
            string local_path = ResourcesHelper.GetResourcePath(Source, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, "config.txt", ResourceLocation.Local_Bundle_Cache);

            string local_data = FileTable.ReadFile(local_path);
            Dictionary<string, Data_Bundle> local_bundles = ReadTable.Read<Dictionary<string, Data_Bundle>>(local_data);
            
            // Example: network keys a, b and c with local key a queue b and c, so DownEvent is
            // sent.
            foreach (var item in net_bundles.Keys)
            {
                if (!local_bundles.ContainsKey(item))
                {
                    gDownGameResourceList.Add(net_bundles[item]);
                }
            }
            
            gGameResourceList_Config = www.bytes;
            if (gDownGameResourceList.Count > 0)
            {
                SendEvent(DownEvent);
            }
            else
            {
                SendEvent(LoadEvent);
            }
            www.Dispose();
        }

        void NetResourceConfig_Fail(WWW www)
        {
            // The notice's first callback retries the request; the second exits the plugin.
            SingletonUI<NoticePanel>.Instance.Open(Const_Notice.cNetError, NetGetResourceConfig, SingletonBehaviour<GlobalManager>.Instance.ExitPlug);
        }
    }
}
