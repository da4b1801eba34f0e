/*
 * Wraps server calls made through MessageManager.HttpSend. Each public query builds a
 * RequestStackObject that holds the caller's success and error callbacks plus a parser for each
 * outcome, then sends a DES-encrypted request with the customer ID and the other arguments. When
 * the reply arrives, the object's handler runs the parser, passes the parsed value to the caller's
 * callback and removes its own entry from RequestStack, which keeps each pending object referenced
 * until then. The parsers decrypt with EncryManager, read JSON with JsonUtility and fall back to
 * empty results when the server flag is not the success value, and some of them also open or close
 * LoadingPanel and NoticePanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ServerRequestManager : Singleton<ServerRequestManager>
{
    #region 请求管理     

    #region 响应基类
    /// <summary>
    /// Pairs one pending request with its callbacks. Creating the object is enough to register it,
    /// because the constructor adds it to the manager's RequestStack, which hands back its key
    /// through SetIndex.
    /// </summary>
    private class RequestStackObject<T>
    {
        public delegate T DataHandle(HttpRespondData data);
        public delegate string ErrorDataHandle(HttpRespondData data);

        private System.Action<T> callback_ok;
        private System.Action<string> callback_error;

        private DataHandle OK_data;
        private ErrorDataHandle Error_data;
        public int index { get; private set; }

        public RequestStackObject(System.Action<T> _callback_ok, System.Action<string> _callback_error, DataHandle OK_Handler, ErrorDataHandle Error_Handler)
        {
            this.callback_ok = _callback_ok;
            this.callback_error = _callback_error;
            this.OK_data = OK_Handler;
            this.Error_data = Error_Handler;
            Singleton<ServerRequestManager>.Instance.RequestStackAdd<T>(this);           
        }

        /// <summary>
        /// Order matters here: the parser runs first, its result goes to the caller, and the entry
        /// is removed from RequestStack only after the callback returns.
        /// </summary>
        public void OnRequestOK(HttpRespondData respond)
        {
            T result = OK_data(respond);
            callback_ok(result);
            DisposeSelf();
        }
        /// <summary>
        /// The error parser turns the response into a message string for the caller's error
        /// callback, and the entry is then released just as on success.
        /// </summary>
        public void OnRequestError(HttpRespondData respond)
        {
            string result = Error_data(respond);
            callback_error(result);
            DisposeSelf();
        }

        public void SetIndex(int _index)
        {
            index = _index;           
        }

        private void DisposeSelf()
        {
            Singleton<ServerRequestManager>.Instance.RequestStackRelease(index);
        }
    }

    /// <summary>
    /// Holds the last key handed out. It is incremented before each use, so keys start at 1 and are
    /// never handed out twice.
    /// </summary>
    private int RequestCount = 0;
    /// <summary>
    /// Typed as object so that a RequestStackObject&lt;T&gt; of any T fits. An entry is added in
    /// the constructor and removed when its reply is handled.
    /// </summary>
    private Dictionary<int, System.Object> RequestStack = new Dictionary<int, System.Object>();

    public void RequestStackRelease(int key)
    {        
        // Dictionary.Remove has no effect for a key that is not present, so releasing the same key
        // twice changes nothing.
        RequestStack.Remove(key);
    }

    private void RequestStackAdd<T>( RequestStackObject<T> obj)
    {
        RequestCount++;
        // Add throws on a duplicate key, and the increment just before it keeps every key new.
        RequestStack.Add(RequestCount, obj);

        obj.SetIndex(RequestCount);
    }

    #endregion

    /// <summary>
    /// 请求服务器数据包处理
    /// </summary>
    private T ParseData<T>(HttpRespondData respond)
    {
        T data = default(T);

        // Shared by the currency and activity parsers. The reply body is DES-decrypted into JSON,
        // logged, and then mapped onto T by JsonUtility, which needs T to be a serializable type
        // with public fields.
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("返回信息:" + json);

        data = JsonUtility.FromJson<T>(json);
        return data;
    }
    #endregion

    #region 货币信息
    /// <summary>
    /// Sends goodType as its integer value. queryOK receives the balance as text, or an empty
    /// string when the server flag is not 1, and queryError receives an empty string on failure.
    /// </summary>
    public void QueryCurrencyInfo( GameEnum.GoodType goodType, System.Action<string> queryOK, System.Action<string> queryError)
    {
        RequestStackObject<string> requestData = new RequestStackObject<string>(
           queryOK, queryError,
        ParseData_CurrencyInfo_OK,
        ParseData_CurrencyInfo_Error);

        SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCurrencyQuery?customerId;goodsType", requestData.OnRequestOK,
            requestData.OnRequestError, EncryType.DES,
            Singleton<GlobalDataManager>.Instance.global_user_info.customID, (int)goodType);
    }
    private string ParseData_CurrencyInfo_OK(HttpRespondData respond)
    {
        jsondata_currency jd = ParseData<jsondata_currency>(respond);
        string result = string.Empty;

        if (jd.flag == 1)
        {
            // The float is formatted with ToString, so for example a numberCurrency of 12.5 gives
            // "12.5".
            result = jd.result.numberCurrency.ToString();
        }

        return result;
    }
    private string ParseData_CurrencyInfo_Error(HttpRespondData respond)
    {        
        return string.Empty;
    }
    #endregion

    #region 活动信息
    /// <summary>
    /// Opens LoadingPanel before sending the device's longitude and latitude and the customer ID.
    /// Both parsers close the panel again, so any reply, good or bad, dismisses the loading screen.
    /// </summary>
    public void QueryActivityInfo( System.Action<List<jsondata_activity>>queryOK, System.Action<string> queryError)
    {
        SingletonUI<LoadingPanel>.Instance.Open("读取活动数据……", 0f);

        RequestStackObject<List<jsondata_activity>> requestData = new RequestStackObject<List<jsondata_activity>>(
           queryOK, queryError,
        ParseData_ActivityInfo_OK,
        ParseData_ActivityInfo_Error);

        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ActivityIdcontroller/activityid?longitude;latitude;customerId", requestData.OnRequestOK,
            requestData.OnRequestError, EncryType.DES,
            LocationManager.gLocation.longitude, LocationManager.gLocation.latitude, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private List<jsondata_activity> ParseData_ActivityInfo_OK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        jsondata_activity_list jd = ParseData<jsondata_activity_list>(respond);
        // Starts as an empty list, so queryOK gets an empty list rather than null when the flag is
        // not 1.
        List<jsondata_activity> result = new List<jsondata_activity>();

        if (jd.flag == 1)
        {
            result = jd.result;
        }

        return result;
    }

    private string ParseData_ActivityInfo_Error(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // Besides the notice shown here, queryError receives a fixed message string.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
        return "活动数据获取错误";
    }
    #endregion

    #region Test
    /// <summary>
    /// Parses plain JSON into T with no decryption step.
    /// </summary>
    private T TestServerRequest<T>(string jsonString)
    {
        T result = JsonUtility.FromJson<T>(jsonString);
        return result;
    }

    /// <summary>
    /// Builds a sample jsondata_getCreature with three result entries and logs its JSON text.
    /// </summary>
    private void CreateJson()
    {
        jsondata_getCreature jd = new jsondata_getCreature();
        jd.flag = "1";
        jd.msg = string.Empty;
        jd.result = new List<jsondata_getCreature_data>();

        jsondata_getCreature_data data = new jsondata_getCreature_data();
        data.articleid = 110001;
        data.count = 5;
        data.pid = "222";

        jd.result.Add(data);

        data.articleid = 110002;
        data.count = 5;
        data.pid = "222";

        jd.result.Add(data);

        data.articleid = 110003;
        data.count = 5;
        data.pid = "222";

        jd.result.Add(data);

        string jsonData = JsonUtility.ToJson(jd);
        Debug.Log(jsonData);
    }
    #endregion

    #region Test Request(请求测试接口)
    /// <summary>
    /// Sends any path with the given arguments and only logs the decrypted reply, whichever handler
    /// fires. No RequestStackObject is created, so no caller callback runs.
    /// </summary>
    public void TestInterface(string Msgurl, params System.Object[] data)
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(Msgurl, Test_OK,
            Test_Error, EncryType.DES, 
            data);
    }

    private void Test_OK( HttpRespondData respond)
    {
        string msg = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

        Debug.Log("测试接口正确数据:" + msg);
    }
    private void Test_Error(HttpRespondData respond)
    {
        string msg = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

        Debug.Log("测试接口错误数据:" + msg);
    }
    #endregion
    /// <summary>
    /// Sends the item pid with the device position and a beacon ID. useOk receives the server
    /// result when the flag is "1" and the literal "error" otherwise, so callers must check the
    /// value, while useError receives an empty string.
    /// </summary>
    public void UseItem( System.Action<string>useOk, System.Action<string>useError,string pid,string BeaconID)
    {
        //遇到测试临时
        if ( BeaconID == string.Empty )
        {
            // Only an empty string is replaced by this fixed identifier, and a null BeaconID is
            // sent unchanged.
            BeaconID = "1918FC02E8CF";
        }

        RequestStackObject<string> requestData = new RequestStackObject<string>(
            useOk, useError,            
            PraseData_UseItem_OK,
            PraseData_UseItem_Error);

        // Both UseItem parsers close this panel, so it stays up until a reply of either kind
        // arrives.
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty,0.2f);


        SingletonBehaviour<MessageManager>.Instance.HttpSend("/util/useArticle?customerId;pId;longitude;latitude;deviceID", requestData.OnRequestOK,
            requestData.OnRequestError, EncryType.DES,
            Singleton<GlobalDataManager>.Instance.global_user_info.customID, pid, LocationManager.gLocation.longitude, LocationManager.gLocation.latitude,BeaconID);
    }

    private string PraseData_UseItem_OK( HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        string result = string.Empty;

        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("useitem:" + json);

        jsondata_result jd = JsonUtility.FromJson<jsondata_result>(json);

        // The flag is compared as a string here, unlike the integer flag in the currency, activity
        // and preference replies.
        if ( jd.flag =="1")
        {
            //位置id
            result = jd.result;
        }
        else
        {
            // The server's msg is shown to the user before the failure marker is returned.
            SingletonUI<NoticePanel>.Instance.Open(jd.msg);
            result = "error";
        }

        return result;
    }

    private string PraseData_UseItem_Error(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string result = string.Empty;

        return result;
    }

    /// <summary>
    /// Returns an empty string for any response.
    /// </summary>
    private string ParseData_DailyAward_Error(HttpRespondData respond)
    {
        return string.Empty;
    }

    #region 设置信息
    /// <summary>
    /// Stores value under key for the current customer. The success parser returns an empty string
    /// whatever comes back, so requestOk only signals that a reply arrived.
    /// </summary>
    public void SetCustomerPref( string key,string value,  System.Action<string> requestOk, System.Action<string> requestError)
    {
        RequestStackObject<string> requestData = new RequestStackObject<string>(
           requestOk, requestError,
        ParseData_SetPref_OK,
        ParseData_SetPref_Error);

        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ActivityIdcontroller/setuserpref?customerId;userKey;dataUser", requestData.OnRequestOK,
            requestData.OnRequestError, EncryType.DES,
             Singleton<GlobalDataManager>.Instance.global_user_info.customID,key,value);
    }
    private string ParseData_SetPref_OK(HttpRespondData respond)
    {
        string result = string.Empty;

        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

        return result;
    }
    private string ParseData_SetPref_Error(HttpRespondData respond)
    {
        string result = string.Empty;

        return result;
    }
    #endregion
    #region 获取信息
    /// <summary>
    /// Reads the value stored under key for the current customer, with the dataUser slot filled by
    /// an empty string.
    /// </summary>
    public void GetCustomerPref(string key, System.Action<string> requestOk, System.Action<string> requestError)
    {
        RequestStackObject<string> requestData = new RequestStackObject<string>(
           requestOk, requestError,
        ParseData_GetPref_OK,
        ParseData_GetPref_Error);

        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ActivityIdcontroller/getuserpref?customerId;userKey;dataUser", requestData.OnRequestOK,
            requestData.OnRequestError, EncryType.DES,
             Singleton<GlobalDataManager>.Instance.global_user_info.customID, key, string.Empty);
    }
    private string ParseData_GetPref_OK(HttpRespondData respond)
    {
        string result = string.Empty;

        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

        jsondata_userPref jd = JsonUtility.FromJson<jsondata_userPref>(json);
        // Returns jd.result only when the flag is 1. Any other flag, like a transport error, gives
        // the caller an empty string, so an empty stored value and a failure look the same.
        if (jd.flag == 1)
        {
            result = jd.result;
        }

        return result;
    }

    private string ParseData_GetPref_Error(HttpRespondData respond)
    {
        string result = string.Empty;

        return result;
    }
    #endregion
}
