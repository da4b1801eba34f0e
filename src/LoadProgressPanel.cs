/*
 * Loads the asset bundles listed in config.txt and shows a smoothed percentage while they load.
 * Open calls BeginLoadBundle, which asks ResourceManager to load each listed bundle.
 * RequestBundle_CallBack counts each bundle and queues the pending requests, LoadUpdate polls them
 * every frame and hands finished bundles to their callbacks, and LoadProgressUpdate drives the
 * text. When every bundle is loaded and the shown value reaches 99 percent, the gameres.txt list
 * is passed to ResourceManager and the finish callback runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadProgressPanel : SingletonUI<LoadProgressPanel>
{
    public Text mText;
    string mContent = string.Empty;
    ResourceSource mResourceSource;

    /// <summary>
    /// Bundles finished loading against bundles reported to RequestBundle_CallBack; their ratio is
    /// the progress target.
    /// </summary>
    int mCurrentLoadCount;
    int mTotleLoadCount;
    float mCurrentPercent;
    /// <summary>
    /// Grows every frame and is used as the lerp factor, so the text closes on the target faster
    /// over time.
    /// </summary>
    float mDurnTime;
    bool mLoadOver;
    List<Data_Bundle> mReady_load_bundles;
    List<BundleRequest> mLoad_Bundle_Requests = new List<BundleRequest>();

    Action mLoadAllBundleOver = null;

    public bool _Open
    {
        get
        {
            return transform.localScale == Vector3.one;
        }
    }

    public void Open(string content, ResourceSource soure, Action load_allbundle_over = null)
    {
        mContent = content;
        mResourceSource = soure;
        mLoadAllBundleOver = load_allbundle_over;
        mLoadOver = false;
        mText.text = string.Format(mContent, 0);
        transform.localScale = Vector3.one;
        BeginLoadBundle(soure);
    }

    void BeginLoadBundle(ResourceSource soure)
    {
        mDurnTime = 0.0f;
        mCurrentLoadCount = 0;
        mTotleLoadCount = 0;
        mCurrentPercent = 0.0f;
        mLoad_Bundle_Requests.Clear();

        // In editor mode nothing is loaded: the total stays zero, the target reads full and the
        // panel finishes on its own.
        if (ResourcesHelper.IsPreloadBundle())
        {
            //清除之前的资源
            SingletonBehaviour<ResourceManager>.Instance.ReleaseResourceBundle(mResourceSource);
            //读取预加载的资源列表
            string config_path = ResourcesHelper.GetResourcePath(soure, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name
              , Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, "config.txt", ResourceManager.gResourceLocation);
            mReady_load_bundles = ReadTable.Read<List<Data_Bundle>>(FileTable.ReadFile(config_path));
        }
        else
        {
            return;
        }

        for (int i = 0; i < mReady_load_bundles.Count; i++)
        {
            SingletonBehaviour<ResourceManager>.Instance.LoadResourceBundle(mResourceSource, mReady_load_bundles[i], RequestBundle_CallBack);
        }
    }

    void BeginLoadGameRes(ResourceSource soure)
    {
        // In editor mode there is no gameres.txt to read, so nothing is passed to ResourceManager.
        if (!ResourcesHelper.IsPreloadBundle())
        {
            return;
        }
        string config_path = ResourcesHelper.GetResourcePath(soure, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name
          , Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, "gameres.txt", ResourceManager.gResourceLocation);
        //加载游戏资源列表
        SingletonBehaviour<ResourceManager>.Instance.LoadGameRes(soure, ReadTable.Read<Dictionary<string, Game_Res>>(FileTable.ReadFile(config_path)));
    }

    void RequestBundle_CallBack(BundleRequest request)
    {
        // A null request counts as already loaded; both cases add one to the total.
        if (request == null)
        {
            mCurrentLoadCount++;
        }
        else
        {
            mLoad_Bundle_Requests.Add(request);
        }
        mTotleLoadCount++;
    }

    //在Update中
    protected override void DoUpdate(float delta)
    {
        if (mLoadOver) { return; }
        LoadUpdate();
        LoadProgressUpdate(delta);
    }

    void LoadUpdate()
    {
        if (mLoad_Bundle_Requests.Count <= 0)
        {
            return;
        }
        // Iterates backwards so RemoveAt does not skip a request. Each finished request counts as
        // loaded and passes its data and assetBundle to its callback.
        for (int i = mLoad_Bundle_Requests.Count - 1; i >= 0; i--)
        {
            if (!mLoad_Bundle_Requests[i].request.isDone)
            {
                continue;
            }
            mCurrentLoadCount++;
            BundleRequest bundle_request = mLoad_Bundle_Requests[i];
            mLoad_Bundle_Requests[i].call_back(bundle_request.data, bundle_request.request.assetBundle);
            mLoad_Bundle_Requests.RemoveAt(i);
        }
    }

    void LoadProgressUpdate(float delta)
    {
        if (delta > 0.05f)
        {
            delta = 0.05f;
        }

        //加载到ab中所有资源的总进度为基准
        float percent = 0.0f;
        if (mTotleLoadCount == 0)
        {
            percent = 1.0f;
        }
        else
        {
            percent = (float)mCurrentLoadCount / (float)mTotleLoadCount;
        }

        //开始根据百分比进行插值,修改进度条显示，修改文本框显示
        mDurnTime += delta * 0.2f;
        mCurrentPercent = Mathf.Lerp(mCurrentPercent, percent, mDurnTime);
        mText.text = string.Format(mContent, (int)(mCurrentPercent * 100));
        //资源中有异常的地方 这里改为加载完成就能打开
        if (percent >= 1.0f && mCurrentPercent >= 0.99f)
        {
            mLoadOver = true;
            BeginLoadGameRes(mResourceSource);
            if (mLoadAllBundleOver != null)
            {
                mLoadAllBundleOver();
            }
        }
    }

    public void Close()
    {
        // Stops DoUpdate and hides the panel; requests already queued stay in
        // mLoad_Bundle_Requests.
        mLoadOver = true;
        if (mReady_load_bundles != null)
        {
            mReady_load_bundles.Clear();
        }
        transform.localScale = Vector3.zero;
    }
}

/// <summary>
/// Pairs a bundle's data with its pending AssetBundleCreateRequest and the callback that LoadUpdate
/// invokes once the request is done.
/// </summary>
public class BundleRequest
{
    public Data_Bundle data;
    public AssetBundleCreateRequest request;
    public Action<Data_Bundle, AssetBundle> call_back;

    public BundleRequest(Data_Bundle data, AssetBundleCreateRequest request, Action<Data_Bundle, AssetBundle> call_back)
    {
        this.data = data;
        this.request = request;
        this.call_back = call_back;
    }
}
