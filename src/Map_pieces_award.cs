/*
 * Award panel shown after the tree is tapped. On start it hides the piece image and asks the
 * server which piece this customer received, then shows that piece's title and sprite. The detail
 * button fetches a web page link and opens it, and the exit button closes the panel and resets
 * MapScan for another scan. Both requests are DES encrypted, and on a network error each offers a
 * retry through NoticePanel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Map_pieces_award : SingletonUI<Map_pieces_award>
{

    public Button detailButton;

    public Button exitButton;
    public Text titleText;
	public Text activityText;
    public Image pieceImage;
    public Sprite[] imageList;
    public string[] titleStrs;
    
    string webLink;

    /// <summary>
    /// The text after '?' names the parameter sent with each request: the customer id here and a
    /// ball id below.
    /// </summary>
    public const string MSG_Map_Scan_RequestGetChip = "/ball/Ball_Shard?customerId";
    public const string MSG_Map_Scan_GetRetryWebPage = "/ball/Ball_Web_page?Ballid";

    protected override void DoStart()
    {
        pieceImage.gameObject.SetActive(false);
        detailButton.onClick.AddListener(OnClickDescBtn);
        exitButton.onClick.AddListener(OnClickexitBtn);

        Message_Pieces();
    }
    void OnClickDescBtn()
    {
        Message_ScanPieceWebPage();
    }
    void OnClickexitBtn() { 
        UIManager.CloseUI(gameObject);
        InstanceUI<MapScan>.Instance.ResetScan();
    }
    void SetIcon(string textureName)
    {
        Texture2D texture =SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (texture != null)
            pieceImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
    }

    //-------------------------------------协议请求-----------------------------------
    void Message_Pieces()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MSG_Map_Scan_RequestGetChip, RequestPiecesOK, RequestPiecesError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    void RequestPiecesOK(HttpRespondData respond)
    {
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        map_scan_jsondata_pieces parse = JsonUtility.FromJson<map_scan_jsondata_pieces>(data);
        print("pieces:" + parse.result);
        // Any flag other than "1" leaves the image hidden and the title unchanged.
        if (parse.flag != "1")
            return;
        // result is 1-based, so a result of 3 picks titleStrs[2] and imageList[2]; both arrays
        // need at least that many entries.
        titleText.text = titleStrs[parse.result - 1];
        pieceImage.sprite = imageList[parse.result - 1];
        pieceImage.gameObject.SetActive(true);
    }
    void RequestPiecesError(HttpRespondData respond)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_Pieces);
    }
    void Message_ScanPieceWebPage()
    {
        // Always requests the page for ball id "2", whichever piece was shown.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MSG_Map_Scan_GetRetryWebPage, RequestScanPieceWebPageOK, RequestScanPieceWebPageError, EncryType.DES, "2");
    }

    void RequestScanPieceWebPageOK(HttpRespondData respond)
    {
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        map_scan_jsondata_retrywebpagelist parse = JsonUtility.FromJson<map_scan_jsondata_retrywebpagelist>(data);

        // On success the returned web_age link opens in WebManager; any other flag is ignored
        // without notice.
        if (parse.flag == "1") {
            print("scan pieces web link:" + parse.result.web_age);
            SingletonBehaviour<WebManager>.Instance.Open(parse.result.web_age,true);
        }
    }
    void RequestScanPieceWebPageError(HttpRespondData respond)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_ScanPieceWebPage);
    }
}
[Serializable]
public class map_scan_jsondata_pieces
{
    public string msg;
    public int result;
    public string flag;//标志：1为成功，其他见接口文档
}
[Serializable]
public class map_scan_jsondata_retrywebpagelist
{
    public string msg;
    public map_scan_jsondata_retrywebpage result;
    public string flag;//标志：1为成功，其他见接口文档
}
[Serializable]
public class map_scan_jsondata_retrywebpage
{
    public string web_age;//被扫到的页面url
}
