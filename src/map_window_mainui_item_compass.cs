/*
 * While enabled, rotates the icon every frame to CompassManager's angle and shows it fully opaque.
 * Disabling dims it to about half alpha and resets its rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_window_mainui_item_compass : MonoBehaviour {
    public Image obj;
    private void OnEnable()
    {
        obj.color = new Color(1, 1, 1, 1);
    }

    void Update()
    {
        if (!SingletonBehaviour<CompassManager>.Instance)
        {
            return;
        }
        obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, SingletonBehaviour<CompassManager>.Instance.GetDegree()));
    }

    private void OnDisable()
    {
        obj.color = new Color(1, 1, 1, 0.49019608f);
        obj.transform.localRotation = Quaternion.identity;
    }
}
