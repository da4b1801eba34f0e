/*
 * Shows the rear camera feed on a renderer's material. Init runs lazily on the first startScan. It
 * checks webcam permission, creates a WebCamTexture at CamVector2 size and scanFPS, picks the
 * first non-front-facing device and assigns the texture to rawImage's material. isInit and
 * isScaning guard against repeated setup and double Play or Stop, and OnErrMessage fires when
 * permission or playback fails. With isAuto set, enabling and disabling the component starts and
 * stops capture.
 */
using UnityEngine;
using System;

/// <summary>
/// Jump_CameraManager.
/// 摄像机的管理
/// </summary>
public class Jump_CameraManager : MonoBehaviour
{
    [Header("是否自动开启摄像头")]
    public bool isAuto;
    [Header("相机画面的画布")]
    public GameObject rawImage;
    [Header("设置相机fps")]
    public float scanFPS = 26f;
    public Vector2 CamVector2;
    private WebCamTexture webcamTexture;
    private bool isInit;
    private bool isScaning;
    //报错的回调
    public Action OnErrMessage;

    void OnEnable()
    {
        Debug.Log("开启摄像头");
        if (isAuto)
        {
            startScan();
        }
    }

    void OnDisable()
    {
        Debug.Log("禁用摄像头");
        if (isAuto)
        {
            stopScan();
        }
    }

    /// <summary>
    /// 开始相机
    /// </summary>
    public void startScan()
    {
        if (!isInit)
        {
            // If Init returns early for lack of permission, isInit stays false and the next
            // startScan tries again.
            this.Init();
        }

        if (isInit && !isScaning)
        {
            this.webcamTexture.Play();
            // isScaning is set only when playback actually started, so stopScan does nothing after
            // a failed Play.
            if (!webcamTexture.isPlaying)
            {
                Debug.Log("摄像头开启失败!");
                if (OnErrMessage != null)
                    OnErrMessage();
            }
            else
            {
                isScaning = true;
            }
        }
    }

    /// <summary>
    /// 停止相机的捕获
    /// </summary>
    public void stopScan()
    {
        if (isScaning)
        {
            webcamTexture.Stop();
            isScaning = false;
        }
    }


    /// <summary>
    /// 初始化相机参数
    /// </summary>
    private void Init()
    {
        //请求使用WebCam，没有授权则会有系统弹窗
        Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (!Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            if (OnErrMessage != null)
                OnErrMessage();
            Debug.LogError("[QRTools]: 调用摄像头失败！");
            return;
        }
        webcamTexture = new WebCamTexture((int)CamVector2.x, (int)CamVector2.y, (int)scanFPS);
        for (int i = 0; i < WebCamTexture.devices.Length; i++)
        {
            //锁定设备，设备类型：非前置设备
            if (!WebCamTexture.devices[i].isFrontFacing)
            {
                webcamTexture.deviceName = WebCamTexture.devices[i].name;
                break;
            }
        }
        if (rawImage != null)
        {
            // rawImage needs a Renderer component; the feed goes into its material's main texture.
            Material m = rawImage.GetComponent<Renderer>().material;
            m.mainTexture = webcamTexture;
        }
        else
        {
            Debug.LogError("[QRtools]: 未找到用于显示相机画面的panel!");
        }
        isInit = true;
    }
}
