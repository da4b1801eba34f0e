/*
 * Connects an EasyAR image target to the app's UI. In Awake it subscribes to the target's found,
 * lost, load and unload events and points the target at an image under the game's AR data path
 * with absolute storage. Finding the target hides the Canvas scan panel and restarts the stacked
 * animation on the child mnlsarpanel, and losing it shows the scan panel again.
 */
using UnityEngine;

namespace EasyAR
{
    public class MNLSImageTargetBehaviour : ImageTargetBehaviour
    {
        protected override void Awake()
        {
            base.Awake();

            TargetFound += OnTargetFound;
            TargetLost += OnTargetLost;
            TargetLoad += OnTargetLoad;
            TargetUnload += OnTargetUnload;

            Storage = StorageType.Absolute;

            Path = EasyARTools.GetARDataPath("monalisa-05.png", ResourceSource.game);
            
        }



        void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Found: " + Target.Id);

            Transform scanpanel = GameObject.Find("Canvas").transform.Find("scanpanel");
            // The scan panel may already have been destroyed once the layer A panel opened, so a
            // missing child is skipped.
            if (scanpanel != null) scanpanel.gameObject.SetActive(false);

            transform.Find("mnlsarpanel").GetComponent<MNLSARPanelControl>().resetMnls();
        }

        void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Lost: " + Target.Id);

            Transform scanpanel = GameObject.Find("Canvas").transform.Find("scanpanel");
            if (scanpanel != null) scanpanel.gameObject.SetActive(true);
        }

        void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Load target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker);
        }

        void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker);
        }
    }
}
