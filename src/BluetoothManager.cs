/*
 * Runs one Bluetooth beacon scan at a time for callers that want a yes/no answer with a device id.
 * ScanBlueTooch only records the request in mReadyScanParams and asks the back end whether
 * Bluetooth is on. The reply arrives in OnRequestBluetoothIsEnableCallBack, which either shows a
 * prompt to turn Bluetooth on or opens the scanning panel and calls BeginScan. Found devices come
 * back through OnScanCallBack and are checked either by an HTTP request or against a
 * caller-supplied list. mScanStep, mScanOKCallBack and mLastScanTime are shared by all these
 * paths, and success, failure or a 15-second timeout each end in StopScan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class BluetoothManager : SingletonBehaviour<BluetoothManager>
{
    public Bluetooth mBluetooth;
    /// <summary>
    /// The scanned device id is appended right after the beaconSN parameter, followed by the phone
    /// number parameter.
    /// </summary>
    private const string cServer = "http://campus-beacon.example/ydsc/campus/isInCampus?beaconSN=";
    protected System.Action<bool, string> mScanOKCallBack;
    /// <summary>
    /// BeginScan sets SS_Begin, the first scan callback moves the step to SS_Scaning, and StopScan
    /// returns it to SS_Stop, the idle state.
    /// </summary>
    protected enum ScanStep
    {
        SS_Begin,
        SS_Scaning,
        SS_Stop,
    }
    protected ScanStep mScanStep = ScanStep.SS_Stop;
    public enum ValidateType
    {
        VT_Service,
        VT_Self,
    }
    protected ValidateType mValidateType;
    /// <summary>
    /// Read only when validating with VT_Self.
    /// </summary>
    protected string[] mCurrentValidateDevices;
    /// <summary>
    /// Ids already handled in the current scan. BeginScan clears it, so each id is validated at
    /// most once per scan.
    /// </summary>
    protected List<string> mScanDevices = new List<string>();
    protected OpenBlueToochNoticePanel mBlueSettingPanel;
    protected float mLastScanTime;

    #region 辅助类
    /// <summary>
    /// Carries a request from ScanBlueTooch until the back end reports whether Bluetooth is
    /// enabled.
    /// </summary>
    protected class ReadyScanParams
    {
        public ReadyScanParams(ValidateType type, System.Action<bool, string> ok, string[] devices)
        {
            mValidateType = type;
            mScanOKCallBack = ok;
            mScanDevices = devices;
        }
        public ValidateType mValidateType;
        public System.Action<bool, string> mScanOKCallBack;
        public string[] mScanDevices;
    }
    protected ReadyScanParams mReadyScanParams;
    #endregion
    /// <summary>
    /// Any platform other than Android or iPhone gets the PC back end.
    /// </summary>
    protected override void DoInit()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mBluetooth = new Bluetooth_Android();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mBluetooth = new Bluetooth_IOS();            
        }
        else
        {
            mBluetooth = new Bluetooth_PC();   
        }
        mBluetooth.OnInit(transform);
    }

    protected override void DoDestory()
    {
        mBluetooth.OnDestroy();
    }

    IEnumerator ValidateToService(string device)
    {
        WWW request = new WWW(cServer + device + "&phoneNum=" + Singleton<GlobalDataManager>.Instance.global_user_info.customID);
        yield return request;
        // Replies that arrive after the scan has stopped or timed out are dropped. Any text other
        // than "1" is ignored, which leaves the timeout to report failure.
        if (mScanStep == ScanStep.SS_Scaning && request.text.Equals("1"))
        {
            ScanSuccess(device);
        }
    }

    /// <summary>
    /// Both checks measure from mLastScanTime, which only BeginScan sets and found devices never
    /// reset. For example, a scan started at 100.0 s fails at 115.0 s unless it succeeded earlier.
    /// </summary>
    void Update()
    {
        //超时
        if (mScanStep == ScanStep.SS_Scaning && Time.realtimeSinceStartup - mLastScanTime >= 15)
        {
            ScanFail();
        }
        if (mScanStep == ScanStep.SS_Begin && Time.realtimeSinceStartup - mLastScanTime >= 15)
        {
            ScanFail();
        }
    }

    /// <summary>
    /// Clearing the callback means it fires at most once. StopScan then sets SS_Stop, so later
    /// device reports and HTTP replies are ignored.
    /// </summary>
    void ScanSuccess(string device)
    {
        if (mScanOKCallBack != null)
        {
            mScanOKCallBack(true, device);
            mScanOKCallBack = null;
        }
        StopScan();
    }

    /// <summary>
    /// Failure always reports false with an empty device string.
    /// </summary>
    void ScanFail()
    {
        Debug.LogError("蓝牙失败!");
        if (mScanOKCallBack != null)
        {
            mScanOKCallBack(false, string.Empty);
            mScanOKCallBack = null;
        }
        StopScan();
    }
    /// <summary>
    /// The step and callback are set before OnScanStart because the PC back end answers
    /// synchronously with SendMessage inside that call. If the step were still SS_Stop at that
    /// point, OnScanCallBack would drop the device.
    /// </summary>
    protected void BeginScan(string flag, System.Action<bool, string> scanok, ValidateType vt = ValidateType.VT_Service)
    {
        mScanDevices.Clear();
        mLastScanTime = Time.realtimeSinceStartup;
        mScanStep = ScanStep.SS_Begin;
        mValidateType = vt;
        mScanOKCallBack = scanok;
        mBluetooth.OnScanStart(flag);
    }
    /// <summary>
    /// Also closes any notice panel, so success, failure, timeout and cancel all remove it.
    /// </summary>
    protected void StopScan()
    {
        mScanStep = ScanStep.SS_Stop;
        mBluetooth.OnScanStop();
        DestoryBlueSettingPanel();
    }

    private void DestoryBlueSettingPanel()
    {
        // Uses Unity's overloaded bool check, which is false for a panel that was never created or
        // is already destroyed.
        if (mBlueSettingPanel) UIManager.CloseUI(mBlueSettingPanel.gameObject);
    }

    /// <summary>
    /// 由sever验证
    /// </summary>
    protected void ScanBlueToochWithService(System.Action<bool, string> scanok)
    {
        BeginScan("1", scanok, ValidateType.VT_Service);
    }

    /// <summary>
    /// 自己验证
    /// </summary>
    protected void ScanBlueToochWithSelf(string[] device, System.Action<bool, string> scanok)
    {
        mCurrentValidateDevices = device;
        BeginScan("1", scanok, ValidateType.VT_Self);
    }

    protected void OpenBlueToochNoticePanel()
    {
        // The panel's OK button asks the back end to turn Bluetooth on, and its cancel button runs
        // StopScan.
        mBlueSettingPanel = (Instantiate(Resources.Load("OpenBlueToochNoticePanel")) as GameObject).GetComponent<OpenBlueToochNoticePanel>();
        SingletonBehaviour<UIManager>.Instance.AddUI(mBlueSettingPanel.gameObject, Anchor.Center_Center, UILayer.Top);
        mBlueSettingPanel.Open(SetOpenBlueToochOKCallBack, StopScan);
    }

    protected void OpenScanBlueToochPanel()
    {
        // The one-argument Open puts the panel straight into its scanning layout.
        mBlueSettingPanel = (Instantiate(Resources.Load("OpenBlueToochNoticePanel")) as GameObject).GetComponent<OpenBlueToochNoticePanel>();
        SingletonBehaviour<UIManager>.Instance.AddUI(mBlueSettingPanel.gameObject, Anchor.Center_Center, UILayer.Top);
        mBlueSettingPanel.Open(StopScan);
    }

    protected void SetOpenBlueToochOKCallBack()
    {
        mBluetooth.OpenBlueTooch();
    }

    /// <summary>
    /// Starts nothing yet. A second call before the back end replies replaces the pending request.
    /// </summary>
    public void ScanBlueTooch(System.Action<bool, string> scanok)
    {
        mReadyScanParams = new ReadyScanParams(ValidateType.VT_Service, scanok, null);
        mBluetooth.RequestBluetoothIsEnable();
    }

    public void ScanBlueTooch(string[] device, System.Action<bool, string> scanok)
    {
        mReadyScanParams = new ReadyScanParams(ValidateType.VT_Self, scanok, device);
        mBluetooth.RequestBluetoothIsEnable();
    }


    /// <summary>
    /// Only "0" counts as disabled; any other string is treated as enabled. mReadyScanParams is
    /// never cleared, so a later reply reuses the last request.
    /// </summary>
    protected void OnRequestBluetoothIsEnableCallBack(string enable)
    {
        if (mReadyScanParams == null)
        {
            Debug.LogError("run here");
            return;
        }
        if (enable.Equals("0"))
        {
            OpenBlueToochNoticePanel();
        }
        else
        {
            if (mReadyScanParams.mValidateType == ValidateType.VT_Self)
            {
                OpenScanBlueToochPanel();
                ScanBlueToochWithSelf(mReadyScanParams.mScanDevices, mReadyScanParams.mScanOKCallBack);
            }
            else
            {
                OpenScanBlueToochPanel();
                ScanBlueToochWithService(mReadyScanParams.mScanOKCallBack);
            }
        }
    }

    /// <summary>
    /// Runs after Bluetooth has been switched on from the prompt. It moves the existing panel into
    /// its scanning layout and starts the pending scan.
    /// </summary>
    protected void OnBluetoothEnableCallBack()
    {
        if (mReadyScanParams == null)
        {
            Debug.LogError("run here");
            return;
        }
        if (mBlueSettingPanel)
        {
            mBlueSettingPanel.EnterScanState();
        }
        if (mReadyScanParams.mValidateType == ValidateType.VT_Self)
        {            
            ScanBlueToochWithSelf(mReadyScanParams.mScanDevices, mReadyScanParams.mScanOKCallBack);
        }
        else
        {            
            ScanBlueToochWithService(mReadyScanParams.mScanOKCallBack);
        }
    }

    /// <summary>
    /// Any callback, even one with an empty id, moves SS_Begin to SS_Scaning. Empty ids and
    /// repeated ids stop there.
    /// </summary>
    protected void OnScanCallBack(string device)
    {
        if (mScanStep == ScanStep.SS_Stop)
        {
            return;
        }
        if (mScanStep == ScanStep.SS_Begin)
        {
            mScanStep = ScanStep.SS_Scaning;
        }
        if (device.Equals(string.Empty))
        {
            return;
        }
        if (mScanDevices.Contains(device))
        {
            return;
        }
        mScanDevices.Add(device);
        //校验方式不同
        switch (mValidateType)
        {
            case ValidateType.VT_Service:
                StartCoroutine(ValidateToService(device));
                break;
            case ValidateType.VT_Self:
                // A listed entry matches when it contains the scanned id as a substring. For
                // example, the entry "AB12CD" matches the scanned id "12C", and success reports
                // the listed entry rather than the scanned id.
                for (int i = 0; i < mCurrentValidateDevices.Length; ++i)
                {
                    if (mCurrentValidateDevices[i].Contains(device))
                    {
                        ScanSuccess(mCurrentValidateDevices[i]);
                    }
                }
                break;
        }

        
    }
}
