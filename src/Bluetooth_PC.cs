using UnityEngine;

public class Bluetooth_PC : Bluetooth
{
    public Bluetooth_PC()
    {

    }
    public override void RequestBluetoothIsEnable()
    {
        mTransform.SendMessage("OnRequestBluetoothIsEnableCallBack", "1");
    }
    public override void OnScanStart(string flag)
    {
        mTransform.SendMessage("ScanSuccess", string.Empty);
    }
}
