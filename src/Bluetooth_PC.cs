/*
 * Desktop back end that answers synchronously through SendMessage: the enable check always replies
 * "1", and starting a scan reports one fixed beacon id.
 */
using UnityEngine;

public class Bluetooth_PC : Bluetooth
{
    //PC上扫描到的蓝牙信标
    private const string cBeaconSN = "1918FC02E8CF";

    public Bluetooth_PC()
    {

    }
    public override void RequestBluetoothIsEnable()
    {
        mTransform.SendMessage("OnRequestBluetoothIsEnableCallBack", "1");
    }
    public override void OnScanStart(string flag)
    {
        mTransform.SendMessage("OnScanCallBack", cBeaconSN);
    }
}
