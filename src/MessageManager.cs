/*
 * Sends HTTP requests in two styles: WWW coroutines whose ok/fail callbacks run when the coroutine
 * resumes, and HttpWebRequest async calls whose results arrive on callback threads. Those async
 * results are wrapped as HttpRespond and queued in a ConcurrentQueue, then drained in DoUpdate, so
 * handlers run on the thread that ticks this manager. URLs written as "path?key1;key2" become POST
 * requests whose keys pair with the params values by position; URLs without "?" become GETs. HTTPS
 * requests carry a client certificate loaded at init, and server certificates pass only when the
 * SSL policy reports no errors.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Net.Security;

public class MessageManager : SingletonBehaviour<MessageManager>
{
    /// <summary>
    /// Filled from network callback threads and emptied in DoUpdate; the concurrent queue lets both
    /// sides use it without locks.
    /// </summary>
    System.Collections.Concurrent.ConcurrentQueue<HttpRespond> httpResponds = new System.Collections.Concurrent.ConcurrentQueue<HttpRespond>();
    /// <summary>
    /// Per-session counter appended to each POST body that HttpRequestData builds; reset to 0 in
    /// DoInit and incremented once per POST request.
    /// </summary>
    public static int opTime;
    X509Certificate2 x509c;
    protected override void DoInit()
    {
        opTime = 0;
        FileTable.MoveStreamFileToCache("client.p12");
        // Loads the certificate from the cache copy made by the previous line; BeginHttp attaches
        // it to each https HttpWebRequest.
        x509c = new X509Certificate2(Application.temporaryCachePath + "/client.p12", "CLIENT_CERT_PASSWORD");
        // ServicePointManager's callback is process-wide, so this check applies to every
        // HttpWebRequest in the app, not only those sent here.
        ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
    }
    protected override void DoUpdate(float delta)
    {
        HttpRespond respond;
        // Drains every queued result each tick; results enqueued by callbacks during the loop are
        // also run before it exits.
        while (httpResponds.TryDequeue(out respond))
        {
            respond.OnExecute();
        }
    }
    /// <summary>
    /// 服务器POST,GET双参网络数据请求
    /// </summary>
    public void SendMsg(string msg_url, System.Action<WWW> ok, System.Action<WWW> fail, params object[] data)
    {
        // The path is resolved against GameConfig.cServerAddress; e.g.
        // "/plugout/saveUserOperate?customerId;opCode" with two values posts fields customerId and
        // opCode.
        StartCoroutine(Send(GameConfig.cServerAddress + msg_url, ok, fail, data));
    }
    
    /// <summary>
    /// 网络数据请求
    /// </summary>
    public void SendMsg(string url, System.Action<WWW> ok = null, System.Action<WWW> fail = null)
    {
        // url is used as given, without the server address, and is always sent as a GET.
        StartCoroutine(Send(url, ok, fail));
    }
    /// <summary>
    /// 拉取资源数据请求
    /// </summary>
    public void SendMsg(Data_Bundle bundle,System.Action<Data_Bundle,WWW> ok = null,System.Action<Data_Bundle,WWW> fail = null, System.Action<Data_Bundle, WWW> start_down = null)
    {
        // The bundle's download URL comes from ResourcesHelper.GetResourcePath_Net; start_down
        // receives the WWW before the download completes.
        StartCoroutine(Send(bundle, ok, fail,start_down));
    }

    /// <summary>
    /// Http请求数据
    /// </summary>
    public void HttpSend(string url, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail,EncryType encryType,params object[] data)
    {
        HttpRequestData webReq = new HttpRequestData(GameConfig.cServerAddress + url, ok, fail,encryType, data);
        // With no network the failure is only queued, so fail runs on a later DoUpdate rather than
        // inside this call.
        if (!GameHelper.IsNetWorkEnable())
        {
            OnError(webReq, "网络未开启");
            return;
        }
        try
        {
            BeginHttp(webReq);
        }
        catch (Exception e)
        {
            OnError(webReq, e.Message);
            // A failure while starting the request is both queued for the fail callback and
            // rethrown to the caller with the same message.
            throw new Exception(e.Message, e.InnerException);
        }
    }
    IEnumerator Send(string url, System.Action<WWW> ok, System.Action<WWW> fail,params object[] data)
    {
        WWWRequestData msg_data = new WWWRequestData(url, data);
        // Yielding the WWW suspends the coroutine until the request finishes; a non-null error
        // then routes to fail, otherwise to ok.
        yield return msg_data.www;
        if (msg_data.www.error != null)
        {
            OnError(msg_data.www, ok, fail, data);
        }
        else
        {
            OnSuccess(msg_data.www, ok);
        }
    }
    IEnumerator Send(string url, System.Action<WWW> ok = null, System.Action<WWW> fail = null)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            OnError(www, ok, fail);
        }
        else
        {
            OnSuccess(www, ok);
        }
    }

    IEnumerator Send(Data_Bundle bundle, System.Action<Data_Bundle, WWW> ok, System.Action<Data_Bundle, WWW> fail,System.Action<Data_Bundle,WWW> start_down)
    {
        string url = ResourcesHelper.GetResourcePath_Net(bundle);
        WWW www = new WWW(url);
        // start_down is invoked before the yield, so it gets the WWW while the download is still
        // in flight.
        if (start_down != null)
            start_down(bundle, www);
        yield return www;
        if (www.error != null)
        {
            OnError(www,bundle,ok,fail,start_down);
        }
        else
        {
            OnSuccess(bundle,www, ok);
        }
    }
    void OnError(WWW www,  System.Action<WWW> ok, System.Action<WWW> fail, params object[] data)
    {
        // Each WWW error is logged with its URL whether or not a fail callback was supplied.
        Debug.LogError(www.error + " " + www.url);
        if (fail != null)
        {
            fail(www);
        }
    }

    void OnError(HttpRequestData request, string message)
    {
        // Only queues the failure; HttpRequestData.OnError runs later when DoUpdate drains the
        // queue.
        httpResponds.Enqueue(new HttpRespond(request, message, false));
    }

    void OnError(WWW www, System.Action<WWW> ok = null, System.Action<WWW> fail = null)
    {
        Debug.LogError(www.error + " " + www.url);
        if (fail != null)
        {
            fail(www);
        }
    }
    void OnError(WWW www, Data_Bundle bundle, System.Action<Data_Bundle, WWW> ok, System.Action<Data_Bundle,WWW> fail, System.Action<Data_Bundle, WWW> start_down)
    {
        Debug.LogError(www.error + " " + www.url);
        if (fail != null)
        {
            fail(bundle,www);
        }
    }
    void OnSuccess(HttpRequestData request, string message)
    {
        httpResponds.Enqueue(new HttpRespond(request, message, true));
    }

    void OnSuccess(WWW www, System.Action<WWW> ok)
    {
        if (ok != null)
        {
            ok(www);
        }
    }
    void OnSuccess(Data_Bundle bundle,WWW www, System.Action<Data_Bundle,WWW> ok)
    {
        if (ok != null)
        {
            ok(bundle, www);
        }
    }


    private void BeginHttp(HttpRequestData webrequest)
    {
        // Only https requests get the client certificate; plain http goes out without it.
        if (webrequest.request.RequestUri.Scheme == "https")
        {
            webrequest.request.ClientCertificates.Add(x509c);
        }
        // IsPost is true when HttpRequestData built a non-empty url_data, which happens only when
        // the URL had a "?" part.
        if (webrequest.IsPost())
        {
            webrequest.request.Method = "POST";
            webrequest.request.ContentType = "application/x-www-form-urlencoded";
            // Content length is the UTF-8 byte count, matching the UTF-8 bytes RequestCallBack
            // writes.
            webrequest.request.ContentLength = Encoding.UTF8.GetBytes(webrequest.url_data).Length;
            // POST first obtains the request stream asynchronously; RequestCallBack then writes
            // the body and starts the response.
            webrequest.request.BeginGetRequestStream(RequestCallBack, webrequest);
        }
        else
        {
            webrequest.request.Method = "GET";
            webrequest.request.BeginGetResponse(ResponseCallBack, webrequest);
        }
    }
    /// <summary>
    /// 请求回调
    /// </summary>
    void RequestCallBack(IAsyncResult asyncResult)
    {
        // Runs on an async callback thread, not the main thread; the HttpRequestData arrives as
        // the async state passed by BeginHttp.
        HttpRequestData httpReq = (HttpRequestData)asyncResult.AsyncState;
        try
        {
            /*流转换*/
            Stream stream = httpReq.request.EndGetRequestStream(asyncResult);
            byte[] data = Encoding.UTF8.GetBytes(httpReq.url_data);
            stream.Write(data, 0, data.Length);
            stream.Close();
            /*开始返回*/
            httpReq.request.BeginGetResponse(ResponseCallBack, httpReq);
        }
        catch (Exception e)
        {
            // Any failure getting or writing the body is queued as an error, and no response is
            // requested.
            OnError(httpReq, e.Message);
        }
    }
    /// <summary>
    /// 返回回调
    /// </summary>
    void ResponseCallBack(IAsyncResult asyncResult)
    {
        HttpRequestData httpReq = null;
        HttpWebResponse httpRep = null;
        try
        {
            httpReq = (HttpRequestData)asyncResult.AsyncState;
            // EndGetResponse throws on failures such as timeouts, and HttpWebRequest reports error
            // statuses as WebException here; those are queued with the exception message.
            httpRep = (HttpWebResponse)httpReq.request.EndGetResponse(asyncResult);
        }
        catch(Exception e)
        {
            OnError(httpReq, e.Message);
            return;
        }
        /*状态码不成功*/
        if (httpRep.StatusCode != HttpStatusCode.OK)
        {
            // Any status other than 200 counts as failure, with the status name as the message,
            // e.g. "Created" for 201.
            OnError(httpReq, httpRep.StatusCode.ToString());
            httpRep.Close();
        }
        /*状态码成功*/
        else
        {
            using (StreamReader streamReader = new StreamReader(httpRep.GetResponseStream()))
            {
                // The whole body is read into one string and queued for the ok callback.
                string respond = streamReader.ReadToEnd();
                /*收到返回*/
                OnSuccess(httpReq, respond);
                httpRep.Close();
            }
        }
    }
    private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        // Accepts a server certificate only when no SSL policy errors are reported, so name
        // mismatches or untrusted chains fail the request.
        return sslPolicyErrors == SslPolicyErrors.None;
    }

}

/// <summary>
/// Http请求数据
/// </summary>
public class HttpRequestData
{
    /// <summary>
    /// For POST, the address without the query part; for GET, the full URL as given.
    /// </summary>
    public string url;
    public string url_data;
    /// <summary>
    /// URL plus the unencrypted content, used only for error logging and as respond.url.
    /// </summary>
    public string error_notice_url;
    public EncryType encry_type;
    public System.Action<HttpRespondData> ok;
    public System.Action<HttpRespondData> fail;
    /// <summary>
    /// Created in the constructor from url after the POST/GET split.
    /// </summary>
    public HttpWebRequest request;
    public HttpRespondData respond;

    public HttpRequestData(string httpurl, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, EncryType encryType, params object[] data)
    {
        this.ok = ok;
        this.fail = fail;
        encry_type = encryType;
        respond = new HttpRespondData();
        // A "?" in the URL selects POST; the text after it lists parameter names separated by ';'.
        if (httpurl.Contains("?"))
            CreatePostRequest(httpurl, data);
        else
            CreateGetRequest(httpurl);
        request = (HttpWebRequest)WebRequest.Create(url);
    }
    /// <summary>
    /// 生成POST请求内容
    /// </summary>
    void CreatePostRequest(string httpurl, params object[] data)
    {
        string[] url_parts = httpurl.Split(new string[] { "?" }, StringSplitOptions.RemoveEmptyEntries);
        url = url_parts[0];
        string equal = "=";
        string split = "&";
        string content = string.Empty;
        string[] keys = url_parts[1].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        // Keys are written only when encry_type differs from the enum's default value; otherwise
        // only the values are joined.
        bool with_keys = encry_type != default(EncryType);
        int index = 0;
        for (; index < keys.Length && index < data.Length; index++)
        {
            // With keys "a;b;c", data (1, 2) and keys on, the loops give "a=1&b=2&c=&" and the
            // opTime step then appends "opTime=0" on the first request; data beyond the key count
            // is dropped.
            content = content + (with_keys ? keys[index] + equal + data[index] : data[index]) + split;
        }
        /*缺少的参数补空*/
        for (; index < keys.Length; index++)
        {
            content = content + (with_keys ? keys[index] + equal : string.Empty) + split;
        }
        string op_time = (MessageManager.opTime++).ToString();
        content += with_keys ? "opTime=" + op_time : op_time;
        // Requires a set global_user_info; the id is sent in clear while only the content is
        // encrypted.
        string id_param = "id=" + Singleton<GlobalDataManager>.Instance.global_user_info.userDesID + split;
        string data_param = "data=" + Encrypt(content, encry_type);
        error_notice_url = url + "?" + id_param + "data=" + content;
        // The POST body is "id=<userDesID>&data=<encrypted content>".
        url_data = id_param + data_param;
        respond.url = error_notice_url;
    }
    /// <summary>
    /// 生成GET请求内容
    /// </summary>
    void CreateGetRequest(string httpurl)
    {
        url = httpurl;
        error_notice_url = httpurl;
        respond.url = error_notice_url;
    }
    string Encrypt(string data, EncryType encrytype)
    {
        return SingletonBehaviour<EncryManager>.Instance.Encrypt(data, encrytype);
    }
    public bool IsPost()
    {
        // GET requests never set url_data, so it stays null and this returns false.
        return !string.IsNullOrEmpty(url_data);
    }
    /// <summary>
    /// Errors are always logged with respond.url, but when fail is null respond is left unchanged.
    /// </summary>
    public void OnError(string msg)
    {
        Debug.LogError(respond.url + ":" + msg);
        if (fail == null)
            return;
        respond.respond = msg;
        fail(respond);
    }
    public void OnSuccess(string msg)
    {
        if (ok == null)
            return;
        respond.respond = msg;
        ok(respond);
    }
}

/// <summary>
/// Http返回数据
/// </summary>
public class HttpRespondData
{
    public string url;
    public string respond;
    public HttpRespondData()
    {
    }
    public HttpRespondData(string url, string respond)
    {
        this.url = url;
        this.respond = respond;
    }
}

/// <summary>
/// Http返回结果(主线程中执行)
/// </summary>
public class HttpRespond
{
    public HttpRequestData request;
    public string message;
    public bool is_success;
    public HttpRespond()
    {
    }
    public HttpRespond(HttpRequestData request, string message, bool is_success)
    {
        this.request = request;
        this.message = message;
        this.is_success = is_success;
    }
    /// <summary>
    /// Called from DoUpdate; dispatches to the request's ok or fail through
    /// HttpRequestData.OnSuccess or OnError.
    /// </summary>
    public void OnExecute()
    {
        if (is_success)
            request.OnSuccess(message);
        else
            request.OnError(message);
    }
}

/// <summary>
/// WWW请求数据
/// </summary>
public class WWWRequestData
{
    /// <summary>
    /// Null for GET requests; IsPost tests exactly that.
    /// </summary>
    WWWForm post_data;
    public WWW www;
    string url = string.Empty;
    public WWWRequestData(string msg, params object[] data)
    {
        if (msg.Contains("?"))
            CreatePostData(msg, data);
        else
            CreateGetData(msg);
    }
    public bool IsPost()
    {
        return post_data != null;
    }
    void CreatePostData(string msg, params object[] data)
    {
        string[] url_parts = msg.Split(new string[] { "?" }, StringSplitOptions.RemoveEmptyEntries);
        url = url_parts[0];
        post_data = new WWWForm();
        string[] keys = url_parts[1].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        int index = 0;
        // Fields pair keys with data by position; missing values become empty fields and surplus
        // values are ignored, and each value supplied must be non-null because ToString is called
        // on it.
        for (; index < keys.Length && index < data.Length; index++)
        {
            post_data.AddField(keys[index], data[index].ToString());
        }
        /*缺少的参数补空*/
        for (; index < keys.Length; index++)
        {
            post_data.AddField(keys[index], string.Empty);
        }
        // Creating the WWW starts the request at once; Send then yields on it.
        www = new WWW(url, post_data);
    }
    void CreateGetData(string msg)
    {
        // Trailing whitespace is trimmed from GET URLs before the request starts.
        url = msg.TrimEnd();
        www = new WWW(url);
    }
}
