/*
 * Shows a loading panel, asks the native layer for user info when none exists yet, and polls in
 * OnUpdate until it arrives. It then optionally fetches a server list that may replace the server
 * address, and logs in over DES. Login stores the plug data and lobby scene info in static fields
 * that later tasks read, and sets the customer id. Any leftover operation codes are resent before
 * the task ends. Network or server failures show a notice with retry and exit callbacks.
 */
using UnityEngine;

namespace NodeCanvas.Tasks.Actions
{
    /// <summary>
    /// 任务-初始化插件: 取得原生信息, (需要时)请求服务器列表, 登录, 开始记录操作码
    /// </summary>
    [ParadoxNotion.Design.Category("框架逻辑")]
    [ParadoxNotion.Design.Name("初始化插件")]
    public class MainLogic_Init : NodeCanvas.Framework.ActionTask
    {
        /// <summary>
        /// 登录返回的插件数据
        /// </summary>
        public static jsondata_enter_plug_data gPlugData = null;

        /// <summary>
        /// 登录返回的大厅场景信息
        /// </summary>
        public static enter_scene_info gLobbySceneInfo = null;

        /// <summary>
        /// Set in OnExecute so OnUpdate can proceed, then cleared before the network call so it
        /// runs once rather than every frame.
        /// </summary>
        bool mWaitNativeInfo = false;

        protected override void OnExecute()
        {
            SingletonUI<LoadingPanel2>.Instance.Open("初始化...", 1);
            SingletonBehaviour<PlugStateManager>.Instance.OnInit();
            // Native info is requested only when missing; if user info already exists, OnUpdate
            // proceeds on its first frame.
            if (Singleton<GlobalDataManager>.Instance.global_user_info == null)
            {
                SingletonBehaviour<NativeManager>.Instance.GetNativeInfo();
            }
            mWaitNativeInfo = true;
        }

        protected override void OnUpdate()
        {
            //等待原生层传入用户信息
            if (!mWaitNativeInfo || Singleton<GlobalDataManager>.Instance.global_user_info == null)
                return;
            mWaitNativeInfo = false;
            if (GameConfig.gPlug_Conf.need_request_serverlist)
                RequestServerList();
            else
                Login();
        }

        protected override void OnStop()
        {
            SingletonUI<LoadingPanel2>.Instance.Close();
        }

        void RequestServerList()
        {
            SingletonBehaviour<MessageManager>.Instance.SendMsg(GameConfig.cServerListAddress, ServerList_OK, ServerList_Fail);
        }

        void ServerList_OK(WWW www)
        {
            jsondata_server_data data = JsonUtility.FromJson<jsondata_server_data>(www.text);
            // An empty lastData keeps the configured server address.
            if (!string.IsNullOrEmpty(data.lastData))
                GameConfig.cServerAddress = data.lastData;
            Login();
        }

        void ServerList_Fail(WWW www)
        {
            // The notice is given RequestServerList and ExitPlug as callbacks, so the request can
            // be retried or the plug left.
            SingletonUI<NoticePanel>.Instance.Open(Const_Notice.cNetError, RequestServerList, SingletonBehaviour<GlobalManager>.Instance.ExitPlug);
        }

        void Login()
        {
            user_info info = Singleton<GlobalDataManager>.Instance.global_user_info;
            // enterSceneID, token and vip are passed in this order as the request data.
            SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_Login, Login_OK, Login_Fail, EncryType.DES, info.enterSceneID, info.token, info.vip);
        }

        void Login_OK(HttpRespondData respond)
        {
            string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
            jsondata_plug_data data = JsonUtility.FromJson<jsondata_plug_data>(json);
            // Any flag other than 1 is a failure: the server's msg is shown if present, otherwise
            // a generic error, with Login available to retry.
            if (data.flag != 1)
            {
                SingletonUI<NoticePanel>.Instance.Open(string.IsNullOrEmpty(data.msg) ? Const_Notice.cServerError : data.msg, Login, SingletonBehaviour<GlobalManager>.Instance.ExitPlug);
                return;
            }
            gPlugData = data.result;
            user_info info = Singleton<GlobalDataManager>.Instance.global_user_info;
            info.customID = data.result.customerId;
            info.userDesID = SingletonBehaviour<EncryManager>.Instance.Encrypt(data.result.customerId, EncryType.DES);
            // scene_info arrives as a JSON string inside the reply, so it is parsed a second time.
            gLobbySceneInfo = JsonUtility.FromJson<enter_scene_info>(data.result.scene_info);
            Singleton<GlobalDataManager>.Instance.SetEnterSceneInfo(gLobbySceneInfo);

            OpcodeManager opcode = SingletonBehaviour<OpcodeManager>.Instance;
            opcode.OnInitOpcodes();
            //上次未发送成功的操作码
            if (opcode.HasOpcodeRecord())
                opcode.SendOperate(www => opcode.ClearPlayerPrefRecord(), null);
            EndAction();
        }

        void Login_Fail(HttpRespondData respond)
        {
            SingletonUI<NoticePanel>.Instance.Open(Const_Notice.cNetError, Login, SingletonBehaviour<GlobalManager>.Instance.ExitPlug);
        }
    }
}
