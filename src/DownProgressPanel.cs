/*
 * Downloads a list of asset bundles plus the game resource list, shows their combined progress,
 * and writes the bundle config last. Open resets the three bundle collections, totals the sizes
 * and requests gameres.txt. On each frame DoUpdate hands waiting bundles to MessageManager up to
 * the configured concurrency, and the start, success and failure callbacks move each bundle
 * between the waiting, in-flight and finished collections. When the resource list has arrived and
 * nothing is waiting or in flight, config.txt is saved to the local cache and the finish callback
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class DownProgressPanel : SingletonUI<DownProgressPanel>
{
    public RectTransform mImage;
    public Text mText;

    string mDownContent = string.Empty;
    /// <summary>
    /// Bundles not yet requested; failed downloads are put back here to be sent again.
    /// </summary>
    List<Data_Bundle> ready_down_bundles = new List<Data_Bundle>();
    List<Data_Bundle> downover_bundles = new List<Data_Bundle>();

    /// <summary>
    /// In-flight downloads keyed by their WWW, so the callbacks and the progress loop can find the
    /// bundle for each request.
    /// </summary>
    Dictionary<WWW, Data_Bundle> downing_bundles = new Dictionary<WWW, Data_Bundle>();
    int mTotalSize = 0;
    //当前进行的下载请求
    int mCurrentDownThreadCount = 0;
    /// <summary>
    /// Set on completion or Close; it stops DoUpdate from doing any more work.
    /// </summary>
    bool mDownOver = false;

    float mCurrentPercent = 0f;
    Action<WWW, Data_Bundle> mDownBundleOk;
    Action mDownBundleOver;
    bool mDownGameResConfOK = false;
    ResourceSource mResourceSource = ResourceSource.game;
    byte[] mBundleConf;

    string mGameName = string.Empty;
    string mGameMould = string.Empty;


    /// <summary>
    /// content is a format string whose {0} receives the whole percent. The bundles are copied into
    /// this panel's own list with AddRange.
    /// </summary>
    public void Open(string content, string gamename, string mould, ResourceSource soure, List<Data_Bundle> bundles, byte[] bundleconf
        , Action<WWW, Data_Bundle> downbundle_ok_callback, Action down_over_callback = null)
    {
        ready_down_bundles.Clear();
        downover_bundles.Clear();
        downing_bundles.Clear();

        ready_down_bundles.AddRange(bundles);
        mDownBundleOk = downbundle_ok_callback;
        mDownBundleOver = down_over_callback;
        mResourceSource = soure;
        mBundleConf = bundleconf;
        mGameName = gamename;
        mGameMould = mould;

        mDownGameResConfOK = false;

        //计算资源文件大小
        mTotalSize = 0;
        for (int i = 0; i < bundles.Count; i++)
        {
            // Example: sizes 100 and 300 give mTotalSize 400, the figure DownProgressUpdate
            // divides by.
            mTotalSize += Convert.ToInt32(bundles[i].bundle_size);
        }
        Debug.LogError("资源总大小：" + mTotalSize + "KB");

        mDownContent = content;
        mDownOver = false;
        mCurrentPercent = 0.0f;
        mText.text = string.Format(mDownContent, 0);
        transform.localScale = Vector3.one;
        mImage.localScale = new Vector3(0, 1, 1);
        DownGameResConf();
    }

    protected override void DoUpdate(float delta)
    {
        if (mDownOver) { return; }
        DownUpdate();
        DownProgressUpdate(delta);
    }


    /// <summary>
    /// Walks the waiting list from the end and sends one download message per bundle until the
    /// in-flight count reaches the configured limit.
    /// </summary>
    void DownUpdate()
    {
        if (ready_down_bundles == null) { return; }
        for (int i = ready_down_bundles.Count - 1; i >= 0; i--)
        {
            if (mCurrentDownThreadCount >= GameConfig.gPlug_Conf.downthread_count)
            {
                return;
            }
            MessageManager.Instance.SendMsg(ready_down_bundles[i], DownBundle_OK_CallBack, DownBundle_Fail_CallBack, StartDownBundle_CallBack);
        }
    }

    /// <summary>
    /// Recomputes the downloaded amount from scratch each frame. Example: a finished 100 plus an
    /// in-flight 200 at progress 0.5 gives 200 of 400, so percent is 0.5.
    /// </summary>
    void DownProgressUpdate(float delta)
    {
        //下载完成的文件累计下载
        int count = 0;
        for (int i = 0; i < downover_bundles.Count; i++)
        {
            count += Convert.ToInt32(downover_bundles[i].bundle_size);
        }
        //正在下载的累计下载
        foreach (WWW www in downing_bundles.Keys)
        {
            count += Mathf.FloorToInt(Convert.ToInt32(downing_bundles[www].bundle_size) * www.progress);
        }

        float percent = 0.0f;
        //计算进度条
        if (mTotalSize <= 0)
        {
            // With nothing to download the target is full, so the bar fills and completion can
            // still fire.
            percent = 1.0f;
        }
        else
        {
            percent = (float)count / (float)mTotalSize;
        }
        // The clamp keeps the lerp factor at or below 0.35. Example: from 0 toward 0.5 with delta
        // 0.05, the shown value becomes 0.175.
        if (delta > 0.05f) { delta = 0.05f; }
        //开始根据百分比进行插值,修改进度条显示，修改文本框显示
        mCurrentPercent = Mathf.Lerp(mCurrentPercent, percent, delta * 7);
        mText.text = string.Format(mDownContent, (int)(mCurrentPercent * 100));
        mImage.localScale = new Vector3(mCurrentPercent, 1, 1);

        // mDownOver is set first so this block runs once; config.txt is written only after every
        // bundle has been saved.
        if (mDownGameResConfOK && ready_down_bundles.Count <= 0 && downing_bundles.Count <= 0)
        {
            //所有资源下载完成只保存资源配置文件(配置文件最后保存，保存就下载完成)
            mDownOver = true;
            FileTable.SaveFile(ResourcesHelper.GetResourcePath(mResourceSource, mGameName, mGameMould, "config.txt", ResourceLocation.Local_Bundle_Cache), mBundleConf);
            if (mDownBundleOver != null)
            {
                mDownBundleOver();
            }
        }
    }

    /// <summary>
    /// 开始下载游戏中单个资源
    /// </summary>
    /// <param name="bundle"></param>
    /// <param name="www"></param>
    void StartDownBundle_CallBack(Data_Bundle bundle, WWW www)
    {
        mCurrentDownThreadCount++;
        ready_down_bundles.Remove(bundle);
        downing_bundles.Add(www, bundle);
    }

    /// <summary>
    /// 下载游戏中单个资源
    /// </summary>
    /// <param name="bundle"></param>
    /// <param name="www"></param>
    void DownBundle_OK_CallBack(Data_Bundle bundle, WWW www)
    {
        // The callback runs before Dispose, so it still sees the live WWW and its bytes.
        mCurrentDownThreadCount--;
        downing_bundles.Remove(www);
        downover_bundles.Add(bundle);
        FileTable.SaveFile(ResourcesHelper.GetSaveBundlePath(bundle.bundle_local_path), www.bytes);
        if (mDownBundleOk != null)
        {
            mDownBundleOk(www, bundle);
        }
        www.Dispose();
    }
    /// <summary>
    /// 下载资源失败后存取待下载的资源列表以便在收到下载成功后重新下载
    /// </summary>
    /// <param name="bundle"></param>
    /// <param name="www"></param>
    void DownBundle_Fail_CallBack(Data_Bundle bundle, WWW www)
    {
        // The bundle goes back to the waiting list so DownUpdate sends it again; the notice
        // therefore has no retry action.
        mCurrentDownThreadCount--;
        downing_bundles.Remove(www);
        ready_down_bundles.Add(bundle);
        NetError();
        www.Dispose();
    }
    /// <summary>
    /// 处理下载游戏资源列表
    /// </summary>
    void DownGameResConf()
    {
        // The remote path uses the scene name and mould from GlobalDataManager, while the saved
        // copy uses the name and mould given to Open.
        string _path = ResourcesHelper.GetResourcePath(mResourceSource, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name
            , Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, "gameres.txt", ResourceLocation.Net);
        MessageManager.Instance.SendMsg(_path, DownResConf_OK, DownResConfFail);
    }

    void DownResConf_OK(WWW www)
    {
        mDownGameResConfOK = true;
        FileTable.SaveFile(ResourcesHelper.GetResourcePath(mResourceSource, mGameName, mGameMould, "gameres.txt", ResourceLocation.Local_Bundle_Cache), www.bytes);
    }

    void DownResConfFail(WWW www)
    {
        Debug.LogError("下载模板游戏资源列表文件失败:" + mResourceSource.ToString());
        // Passes DownGameResConf as the retry action, so confirming the notice requests the list
        // again.
        NetError(DownGameResConf);
    }

    void NetError(Action retry = null)
    {
        // Opens a notice only if none is showing, so repeated failures give one dialog; its cancel
        // button calls ExitPlug.
        if (!SingletonUI<NoticePanel>.Instance._Open)
        {
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", retry, SingletonBehaviour<GlobalManager>.Instance.ExitPlug);
        }
    }

    public void Close()
    {
        // Disposes every in-flight request before clearing the collections; mDownOver stops
        // DoUpdate and the zero scale hides the panel.
        foreach (WWW www in downing_bundles.Keys)
        {
            www.Dispose();
        }
        ready_down_bundles.Clear();
        downover_bundles.Clear();
        downing_bundles.Clear();
        mDownOver = true;
        transform.localScale = Vector3.zero;
    }
}
