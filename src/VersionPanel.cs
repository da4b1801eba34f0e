/*
 * Shows a version label while open, rebuilt every frame from the plug config: v followed by
 * channel id, server code version, sdk code version and bundle version joined by dots, for example
 * v1.2.3.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionPanel : SingletonBehaviour<VersionPanel>
{
    public Text mText;

    public bool _Open
    {
        get
        {
            return transform.localScale == Vector3.one;
        }
    }

    bool isUpdataText = false;

    public void Open()
    {
        isUpdataText = true;
        transform.localScale = Vector3.one;
    }

    public void Close()
    {
        isUpdataText = false;
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
        if (isUpdataText)
        {
            mText.text = "v" + GameConfig.gPlug_Conf.channel_id + "." + GameConfig.gPlug_Conf.server_code_version + "." + GameConfig.gPlug_Conf.sdk_code_version + "." + GameConfig.gPlug_Conf.sdk_bundle_version;
        }
    }

}
