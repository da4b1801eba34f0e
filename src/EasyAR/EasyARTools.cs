/*
 * Fetches an EasyAR license key from the server once, keeps it in a static field, and uses it to
 * start AR and create image targets. InitAR is the entry point: it destroys any existing AR object
 * and stores the caller's callback in actionInit. On the first call it sends an encrypted HTTP
 * request, and RequestKeyOK decrypts the reply and calls CreateAR; once the key is cached, InitAR
 * calls CreateAR directly. CreateTarget builds an image target, binds it to the scene's image
 * tracker and loads its image from a path picked by GetARDataPath. StartTrack and StopTrack
 * forward to that same tracker.
 */
using UnityEngine;
using System.Reflection;
using System;
using UnityEngine.UI;
namespace EasyAR
{
    /// <summary>
    /// EasyAR工具类（包含创建AR，创建ImageTarget）
    /// </summary>
    public class EasyARTools
    {
        /// <summary>
        /// 获取AR秘钥的地址
        /// </summary>
        private const string MSG_Get_EasyAR_Key = "/plugout/appInitialization?appId";
        /// <summary>
        /// 初始化AR操作
        /// </summary>
        private static Action actionInit;
        /// <summary>
        /// Set by CreateAR to the instantiated startup prefab; DestoryAR destroys whatever it
        /// refers to.
        /// </summary>
        private static GameObject gAR;
        /// <summary>
        /// 已获取的AR秘钥
        /// </summary>
        private static string gARSkey = string.Empty;

        /// <summary>
        /// 获取秘钥成功之后的回调
        /// </summary>
        /// <param name="data">返回的数据</param>
        static void RequestKeyOK(HttpRespondData data)
        {
            // The loading panel opened in InitAR is closed on both the success and the error path.
            SingletonUI<LoadingPanel>.Instance.Close();
            // InitAR sends the request with EncryType.DES, so the reply is decrypted the same way
            // to get JSON matching jsondata_easyar_key.
            string strDataJson = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
            jsondata_easyar_key eks = JsonUtility.FromJson<jsondata_easyar_key>(strDataJson);
            // CreateAR runs actionInit before gARSkey is set on the next line, so inside that
            // callback the key is only reachable through EasyARBehaviour.Key.
            CreateAR(eks.result);
            // Once this is non-empty, later InitAR calls skip the HTTP request and go straight to
            // CreateAR.
            gARSkey = eks.result;
        }

        /// <summary>
        /// 获取秘钥失败的回调
        /// </summary>
        /// <param name="data">返回的数据</param>
        static void RequestKeyError(HttpRespondData data)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            // Nothing is cached and actionInit is not called, so the next InitAR call requests the
            // key again.
            SingletonUI<NoticePanel>.Instance.Open("初始化AR失败");
        }

        /// <summary>
        /// 销毁AR
        /// </summary>
        public static void DestoryAR()
        {
            // gAR is not cleared after Destroy, but Unity's overloaded == makes a destroyed object
            // compare equal to null, so a later call skips Destroy once the object is gone.
            if (gAR != null)
            {
                GameObject.Destroy(gAR);
            }
        }

        /// <summary>
        /// 初始化AR
        /// </summary>
        /// <param name="action"></param>
        /// <param name="bgColor"></param>
        public static void InitAR(Action action, float bgColor = 1f)
        {
            //如果界面上存在AR则先销毁
            DestoryAR();
            //储存方法
            actionInit = action;

            // gARSkey starts empty and is set only after a successful request, so empty means no
            // key has been fetched yet.
            if (gARSkey.Equals(string.Empty))
            {
                //显示loading界面
                SingletonUI<LoadingPanel>.Instance.Open("AR初始化中...", bgColor);
                // The package ID from the global user info goes with the request. CreateAR and
                // actionInit run later from RequestKeyOK; on failure RequestKeyError runs and
                // actionInit is never called.
                SingletonBehaviour<MessageManager>.Instance.HttpSend(MSG_Get_EasyAR_Key, RequestKeyOK, RequestKeyError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.packageID);
            }
            else
            {
                // With a cached key, the callback runs inside this InitAR call through CreateAR.
                CreateAR(gARSkey);
            }
        }

        /// <summary>
        /// 创建AR
        /// </summary>
        static void CreateAR(string key)
        {
            //设置秘钥
            EasyARBehaviour.Key = key;
            //实例化对象
            gAR = GameObject.Instantiate(Resources.Load("EasyAR_Startup")) as GameObject;
            //初始化位置存放在y轴上
            gAR.transform.localPosition = Vector3.up * 10000;
            //设置秘钥
            if (gAR)
                gAR.GetComponent<EasyARBehaviour>().Initialize(key);
            //简单回调
            if (actionInit != null)
            {
                // The callback runs after Initialize, so it sees the startup prefab already
                // instantiated and initialized with the key.
                actionInit();
            }
        }

        /// <summary>
        /// 创建ImageTarget
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="modifyname">名称</param>
        /// <param name="size">大小</param>
        /// <param name="source">gameloby/game</param>
        /// <returns>ImageTarget组件</returns>
        public static T CreateTarget<T>(string modifyname, Vector2 size, ResourceSource source = ResourceSource.game) where T : ImageTargetBaseBehaviour
        {
            // Assigned through the private out overload below, which creates the game object and
            // component.
            T target;
            //找到ImageTracker对象
            ImageTrackerBehaviour it = GameObject.FindObjectOfType<ImageTrackerBehaviour>();
            //实例化ImageTarget
            EasyARTools.CreateTarget(out target);
            //设置父级
            target.Bind(it);
            //设置参数
            target.SetupWithImage(GetARDataPath(modifyname, source), StorageType.Absolute, modifyname, size);
            // The same modifyname is used both to build the image file path and as the target's
            // name.
            return target;
        }

        /// <summary>
        /// 创建ImageTarget
        /// </summary>
        private static void CreateTarget<T>(out T targetBehaviour) where T : ImageTargetBaseBehaviour
        {
            // The new object has no parent at this point, so localPosition equals its world
            // position, here (1, 1, 1).
            GameObject go = new GameObject();
            go.transform.localPosition = Vector3.one;
            targetBehaviour = go.AddComponent<T>();
        }


        /// <summary>
        /// 获取AR资源路径
        /// </summary>
        /// <param name="name">资源名称</param>
        /// <param name="source">大厅/游戏</param>
        public static string GetARDataPath(string name, ResourceSource source = ResourceSource.game)
        {
            // Four branches cover lobby or game crossed with editor or non-editor location. Only
            // the editor location passes the "ardata/" subfolder. For example, lobby in the editor
            // calls GetResourcePath(lobby, scene name, mould id, name, location, false,
            // "ardata/").
            if (ResourceManager.gResourceLocation == ResourceLocation.Editor_Resource && source == ResourceSource.lobby)
            {
                return ResourcesHelper.GetResourcePath(
                    ResourceSource.lobby,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id,
                    name,
                    ResourceManager.gResourceLocation, false, "ardata/");
            }
            else if (ResourceManager.gResourceLocation != ResourceLocation.Editor_Resource && source == ResourceSource.lobby)
            {
                return ResourcesHelper.GetResourcePath(
                    ResourceSource.lobby,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id,
                    name,
                    ResourceManager.gResourceLocation, false, string.Empty);
            }
            else if (ResourceManager.gResourceLocation == ResourceLocation.Editor_Resource && source == ResourceSource.game)
            {
                return ResourcesHelper.GetResourcePath(
                    ResourceSource.game,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id,
                    name,
                    ResourceManager.gResourceLocation, false, "ardata/");
            }
            else if (ResourceManager.gResourceLocation != ResourceLocation.Editor_Resource && source == ResourceSource.game)
            {
                return ResourcesHelper.GetResourcePath(
                    ResourceSource.game,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name,
                    Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id,
                    name,
                    ResourceManager.gResourceLocation, false, string.Empty);
            }
            else
            {
                // Reached only when source is neither lobby nor game.
                return string.Empty;
            }
        }


        #region 工具方法
        /// <summary>
        /// 开始扫描
        /// </summary>
        /// <returns></returns>
        public static bool StartTrack()
        {
            // FindObjectOfType returns the first active ImageTrackerBehaviour in the scene, or
            // null if there is none.
            ImageTrackerBehaviour it = GameObject.FindObjectOfType<ImageTrackerBehaviour>();
            return it.StartTrack();
        }

        /// <summary>
        /// Mirrors StartTrack, forwarding to the first tracker found in the scene.
        /// </summary>
        public static bool StopTrack()
        {
            ImageTrackerBehaviour it = GameObject.FindObjectOfType<ImageTrackerBehaviour>();
            return it.StopTrack();
        }
		#endregion
	
	}

}

/// <summary>
/// JsonUtility.FromJson fills these public fields by matching JSON key names; only result is read,
/// as the key.
/// </summary>
[System.Serializable()]
public class jsondata_easyar_key
{
	public string msg;
	public string result;
	public string flag;
}
