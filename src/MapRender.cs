/*
 * Renders the native map into an offscreen texture shown on this object's renderer. OnInit takes
 * the manager, makes the main camera orthographic, sizes the texture to the screen, and reports
 * that size to the backend. It then starts a coroutine that runs at the end of every frame. Each
 * time, the coroutine binds the texture, clears it to white, asks the native plugin to draw unless
 * the backend is MapNative_PC, and then calls gRenderOverDelegate if it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class MapRender : MonoBehaviour
{
    [DllImport("UnityMapRender")]
    private static extern IntPtr GetRenderMapEventFunction();

    public Camera mMapCamera;
    protected MapManager mMapManager;
    protected RenderTexture mMapTexture;

    /// <summary>
    /// Static, so one subscriber list is shared by all MapRender instances; it is invoked after the
    /// map is drawn each frame.
    /// </summary>
    public static Action gRenderOverDelegate;

    public MapRender()
    {
    }

    public void OnInit(MapManager manager)
    {
        mMapManager = manager;
        mMapCamera = Camera.main;
        ReSize(Screen.width, Screen.height);
        StartCoroutine(RenderMap());
    }

    IEnumerator RenderMap()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            Graphics.SetRenderTarget(mMapTexture);
            GL.Clear(true, true, Color.white);
            //PC上没有原生地图插件
            if (!(mMapManager.mMapNative is MapNative_PC))
                GL.IssuePluginEvent(GetRenderMapEventFunction(), 100);
            if (gRenderOverDelegate != null)
            {
                gRenderOverDelegate();
            }
        }
    }

    void ReSize(int wight, int height)
    {
        // Unbinds the texture if it is the active render target.
        if (mMapTexture != null && mMapTexture == RenderTexture.active)
        {
            RenderTexture.active = null;
        }

        // The texture is created only once, so later calls keep the first size.
        if (mMapTexture == null)
        {
            mMapTexture = new RenderTexture(wight, height, 24);
            if (!mMapTexture.IsCreated())
            {
                mMapTexture.Create();
            }
        }

        mMapCamera.orthographic = true;
        // With height equal to the camera's pixel height, one world unit is one pixel, and the
        // quad scaled to the camera's pixel size fills the view.
        mMapCamera.orthographicSize = height / 2;
        transform.localScale = new Vector3(mMapCamera.pixelWidth, mMapCamera.pixelHeight, 1);
        GetComponent<Renderer>().material.mainTexture = mMapTexture;

        mMapManager.mMapNative.SetMapSize(wight, height);
    }

    void OnDestroy()
    {
        StopCoroutine("RenderMap");

        if (mMapTexture == RenderTexture.active)
        {
            RenderTexture.active = null;
        }
        Destroy(mMapTexture);
    }
}
