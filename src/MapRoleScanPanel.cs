/*
 * Runs the AR scan screen for a map role. Opening it disables the main camera, hides the map UI
 * and map characters by zero scale, and shows the role's target picture. It then starts AR with
 * CreateTargets as the callback, which loads a target prefab, binds it to the scene's tracker and
 * sets it up from the role's image. The back button undoes these steps, tears down AR, destroys
 * the target and removes the scan window. Cached lookups are made on the first open and reused
 * afterwards.
 */
using EasyAR;
using UnityEngine;
using UnityEngine.UI;

public class MapRoleScanPanel : InstanceUI<MapRoleScanPanel>
{
    public Button backBtn;
    public Button hideTipBtn;
    public Button showTipBtn;
    public Image scanImage;


    MapRoleBaseInfo info;

    public GameObject tipGo;
    Camera ca;
    GameObject mapui;
    Transform mapcharTrans;
    ImageTargetBaseBehaviour angelTB;
    protected override void DoStart()
    {
        Init();
    }

    void Init()
    {
        backBtn.onClick.AddListener(DidclickBackBtn);
        hideTipBtn.onClick.AddListener(DidClickHideTipBtn);
        showTipBtn.onClick.AddListener(DidClickShowTipBtn);
    }

    /// <summary>
    /// Requires OpenMapRoleScan and CreateTargets to have run first, because ca, mapui,
    /// mapcharTrans and angelTB are all filled there.
    /// </summary>
    private void DidclickBackBtn()
    {
        EasyARTools.DestoryAR();
        ca.enabled = true;
        mapui.transform.localScale = Vector3.one;
        mapcharTrans.localScale = Vector3.one;
        Destroy(angelTB.gameObject);
        InstanceBehaviour<MapRoleScanLogic>.Instance.DeleteMapRoleScanUI();
    }
    private void DidClickHideTipBtn()
    {
        tipGo.SetActive(false);
    }
    private void DidClickShowTipBtn()
    {
        tipGo.SetActive(true);
    }
    public void OpenMapRoleScan(MapRoleBaseInfo info)
    {
        if (ca == null)
        {
            ca = Camera.main;
        }
        ca.enabled = false;
        if(mapui == null)
        {
            // The map main UI is found by name as a sibling under this panel's parent.
            mapui = transform.parent.Find("map_window_mainui").gameObject;
        }
        mapui.transform.localScale = Vector3.zero;
        this.info = info;
        if(mapcharTrans == null)
        {
            // Scaling the parent of the character container hides everything under it, not only
            // the characters.
            mapcharTrans = SingletonBehaviour<MapRoleManager>.Instance.mCharacterParent.parent;
        }
        mapcharTrans.localScale = Vector3.zero;
        SetIcon(info.identifyPicName);
        SendEasyARKey();
    }
    private void SetIcon(string textureName)
    {
        Texture2D texture = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (texture != null)
        {
            // A pivot of (0,0) puts the sprite's origin at its bottom-left corner. When the
            // texture is missing, the previous sprite stays in place.
            scanImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        }
    }
    #region easyar

    void SendEasyARKey()
    {
        // Targets are not built here. They are built by the CreateTargets callback handed to
        // InitAR together with 0.5f.
        EasyARTools.InitAR(CreateTargets, 0.5f);
    }

    /// <summary>
    /// Closes the loading panel, decrypts and logs the key reply, then builds targets the same way
    /// as the InitAR path.
    /// </summary>
    void RequestOK(HttpRespondData endata)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(endata.respond, EncryType.DES);
        Debug.Log("MSG_Get_EasyAR_Key data" + data);
        jsondata_easyar_key msg = JsonUtility.FromJson<jsondata_easyar_key>(data);
        CreateTargets();
    }
    void RequestError(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
    }

	void CreateTargets() {
        ImageTrackerBehaviour its = FindObjectOfType<ImageTrackerBehaviour>();
        angelTB = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.lobby, "prefab/model/", "mrolescantarget");
        angelTB.Bind(its);
        // The role's picture name plus ".jpg" serves both as the file for the absolute data path
        // and as the target name. 8 by 8 is the size given to the target.
        angelTB.SetupWithImage(EasyARTools.GetARDataPath(info.identifyPicName + ".jpg", ResourceSource.lobby), EasyAR.StorageType.Absolute, info.identifyPicName + ".jpg", new Vector2(8, 8));
    }
    #endregion
}
