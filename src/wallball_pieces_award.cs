/*
 * Asks the server which piece the player got and shows its title and picture. One button fetches a
 * web page link; the other closes the panel and re-arms the scanner. Both requests go
 * DES-encrypted through MessageManager, and on failure a notice appears whose callback sends the
 * same request again.
 */
using UnityEngine;
using UnityEngine.UI;

public class wallball_pieces_award : SingletonUI<wallball_pieces_award>
{
    public Button detailButton;

    public Button exitButton;
    public Text titleText;

    public Text activityText;
    public Image pieceImage;
    public Sprite[] imagelist;
    public string[] titleStrs;

    private string webLink;

    protected override void DoStart()
    {
        // The piece image stays hidden until a valid response fills it.
        pieceImage.gameObject.SetActive(false);
        detailButton.onClick.AddListener(OnClickDescBtn);
        exitButton.onClick.AddListener(OnClickexitBtn);
        Message_Pieces();
    }

    private void OnClickDescBtn()
    {
        Message_ScanPieceWebPage();
    }

    private void OnClickexitBtn()
    {
        UIManager.CloseUI(gameObject);
        // Closing returns to scanning: ResetScan restores the scanner's controls and creates a new
        // image target.
        InstanceUI<wallball_piecesscan>.Instance.ResetScan();
    }

    private void SetIcon(string textureName)
    {
        Texture2D mTex2D = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);

        if (mTex2D != null)
        {
            // Builds a sprite over the whole texture with its pivot at the bottom-left corner.
            // Nothing changes if the texture is not found.
            pieceImage.sprite = Sprite.Create(mTex2D, new Rect(0, 0, mTex2D.width, mTex2D.height), new Vector2(0.0f, 0.0f));
        }
    }

    //发送解析图片Id，对应了给到的图片素材
    private void Message_Pieces()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_Shard?customerId", RequestPiecesOK, RequestPiecesError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void RequestPiecesOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_pieces json = JsonUtility.FromJson<jsondata_pieces>(result);
        print("pieces:" + json.result);
        if (json.flag == "1")
        {
            // json.result is a 1-based piece number, so result 2 picks titleStrs[1] and
            // imagelist[1]. Both arrays need an entry for every number the server can return.
            titleText.text = titleStrs[json.result - 1];
            pieceImage.sprite = imagelist[json.result - 1];
            pieceImage.gameObject.SetActive(true);
        }
    }

    private void RequestPiecesError(HttpRespondData respond)
    {
        // The notice's callback resends the request, so the user can retry until it succeeds.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!",() => Message_Pieces());
    }

    private void Message_ScanPieceWebPage()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_Web_page?Ballid", RequestScanPieceWebPageOK, RequestScanPieceWebPageError, EncryType.DES, "2");
    }

    private void RequestScanPieceWebPageOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_retrywebpagelist json = JsonUtility.FromJson<jsondata_retrywebpagelist>(result);
        if (json.flag == "1")
        {
            print("scan pieces web link:" + json.result.web_age);
            // Only a flag of 1 opens the returned link; other flags do nothing.
            SingletonBehaviour<WebManager>.Instance.Open(json.result.web_age, true);
        }
    }

    private void RequestScanPieceWebPageError(HttpRespondData respond)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", () => Message_ScanPieceWebPage());
    }
}
