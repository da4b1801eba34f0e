/*
 * Shows the device's first camera on a mesh rendered by mPhoneCamera. Init must supply the texture
 * size and frame rate before Start's coroutine creates the WebCamTexture. When the camera opens,
 * every existing camera is switched to depth-only clearing so the feed shows behind the scene, and
 * their original clear flags are kept. Pause restores those flags and RePlay reapplies depth
 * clearing. Both need the camera to have been opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhoneCameraManager : SingletonBehaviour<PhoneCameraManager>
{
    public Camera mPhoneCamera;
    public MeshRenderer mMeshRenderer;
    protected WebCamTexture mCamTexture;
    protected int wightTexture;
    protected int fpsScreen;
    protected List<CameraFlag> cameraFlags = new List<CameraFlag>();
    public class CameraFlag
    {
        public Camera camera;
        public CameraClearFlags flag;
        public CameraFlag(Camera camera, CameraClearFlags flag)
        {
            this.camera = camera;
            this.flag = flag;
        }
    }
    protected override void DoInit()
    {        
        transform.localPosition = Vector3.up*10000;
    }

    void Start()
    {
        // 获取设备摄像头列表
        WebCamDevice[] devices = WebCamTexture.devices;
        if (devices.Length > 0)
        {
            // Only the first listed camera is used.
            StartCoroutine(OpenCamera(devices[0].name));
        }
        else
        {
            Debug.LogError("无摄像头");
        }
    }

    IEnumerator OpenCamera(string name)
    {
        // If permission is refused, nothing is set up and mCamTexture stays null.
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            for (int i = 0; i < Camera.allCameras.Length; ++i)
            {                
                // The saved flags cover only cameras that exist at this moment; cameras created
                // later are not restored by Pause.
                cameraFlags.Add(new CameraFlag(Camera.allCameras[i], Camera.allCameras[i].clearFlags));
                Camera.allCameras[i].clearFlags = CameraClearFlags.Depth;
            }
            // The same value is requested for width and height; it is 0 if Init was not called
            // first.
            mCamTexture = new WebCamTexture(name, wightTexture, wightTexture, fpsScreen);
            mCamTexture.anisoLevel = 3;
            mCamTexture.filterMode = FilterMode.Bilinear;
            mPhoneCamera.orthographic = true;
            // In an orthographic camera, the size is half the visible height in world units, so
            // one unit equals one screen pixel. Integer division applies: a 1920-pixel-high screen
            // gives 960.
            mPhoneCamera.orthographicSize = Screen.height/2;
            // Height goes on x and width on y; for example, a 1080x1920 view scales the mesh to
            // 1920 by 1080.
            mMeshRenderer.transform.localScale = new Vector3(mPhoneCamera.pixelHeight, mPhoneCamera.pixelWidth, 1);
            mMeshRenderer.material.mainTexture = mCamTexture;
            mCamTexture.Play();
            mMeshRenderer.enabled = true;           
        }
    }

    void OnDestroy()
    {
        // Unity's overloaded bool check is false when the camera was never opened, so there is
        // nothing to release.
        if (!mCamTexture) return;

        mCamTexture.Stop();
        Destroy(mCamTexture);
    }

    public void Init(int wight, int fps)
    {
        wightTexture = wight;
        fpsScreen = fps;
    }

    public void Pause()
    {
        mCamTexture.Pause();
        mPhoneCamera.enabled = false;
        for (int i = 0; i < cameraFlags.Count; ++i)
        {
            cameraFlags[i].camera.clearFlags = cameraFlags[i].flag;
        }
    }
    public void RePlay()
    {
        mCamTexture.Play();
        mPhoneCamera.enabled = true;
        for (int i = 0; i < cameraFlags.Count; ++i)
        {
            cameraFlags[i].camera.clearFlags = CameraClearFlags.Depth;
        }
    }
    
}
