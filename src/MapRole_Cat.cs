/*
 * On a tap, logs a ClickCat operation, shows a loading panel and requests treasure info for the
 * current user with DES encryption. Both callbacks close the loading panel, and the error path
 * also shows a failure notice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;


public class MapRole_Cat : MapRoleTemp<MapRoleInfo_Cat> {
    /// <summary>
    /// 猫所在的位置
    /// </summary>
    protected static Dictionary<string, Data_MapTreasure> mMapTreasure;

    public override void OnClick() {
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate(OperateType.ClickCat);
        RequestTreasureInfo();
    }
	/// <summary>
	/// 请求获取宝藏信息
	/// </summary>
	private void RequestTreasureInfo() {
		SingletonUI<LoadingPanel>.Instance.Open("正在请求数据",0);
		// The customerId value comes from the global user's customID.
		SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/treasureInfo?customerId", MessageBusinessOK, MessageBusinessError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
	}
    /// <summary>
    /// 获取宝藏信息
    /// </summary>
    private void MessageBusinessOK(HttpRespondData respond) {
        // Closes the panel opened in RequestTreasureInfo, then decrypts the reply with the same
        // DES mode the request used.
        SingletonUI<LoadingPanel>.Instance.Close();
        //解析
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
    }
    /// <summary>
    /// 請求數據失敗
    /// </summary>
    private void MessageBusinessError(HttpRespondData respond) {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("请求数据失败!!!");
    }
    /// <summary>
    /// 扫描蓝牙以参与宝藏活动
    /// </summary>
    private void ScanBlueTouch() {
        SingletonBehaviour<BluetoothManager>.Instance.ScanBlueTooch(ScanBlueTouchOK);
    }
    /// <summary>
    /// 扫描蓝牙的回调
    /// </summary>
    private void ScanBlueTouchOK(bool ok,string device) {
        if(ok){
			
        }else{
            SingletonUI<NoticePanel>.Instance.Open("参与活动失败,请前往活动页面查看详情");
        }
    }
}
