/*
 * Ties an image target to the file "01anglefish.jpg" and switches the scan prompt as the image is
 * seen or lost. Awake attaches four handlers and sets the path. When the image is found, the
 * prompt under Canvas is hidden and the child fish restarts. When it is lost, the prompt is shown
 * again.
 */
using System.IO;
using UnityEngine;

namespace EasyAR
{
    public class ScienceAngelFishITBehaviour : ImageTargetBaseBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            TargetFound += OnTargetFound;
            TargetLost += OnTargetLost;
            TargetLoad += OnTargetLoad;
            TargetUnload += OnTargetUnload;

            Storage = StorageType.Absolute;
            Path = EasyARTools.GetARDataPath("01anglefish.jpg", ResourceSource.game);
        }

        private void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Found: " + Target.Id);
            // GameObject.Find sees only active objects, so an active "Canvas" must exist or
            // .transform throws; transform.Find also reaches inactive children, which lets
            // OnTargetLost find the hidden prompt again.
            Transform scanpanel = GameObject.Find("Canvas").transform.Find("sciencescanpanel");
            if (scanpanel != null) scanpanel.gameObject.SetActive(false);
            // Each time the image is found, the child "AngelFish_19" restarts through resetFish;
            // if that child or its component is missing, this throws.
            transform.Find("AngelFish_19").GetComponent<ScienceAngelFishAnimationControl>().resetFish();
        }

        private void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Lost: " + Target.Id);
            Transform scanpanel = GameObject.Find("Canvas").transform.Find("sciencescanpanel");
            if (scanpanel != null) scanpanel.gameObject.SetActive(true);
        }

        private void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Load target (" + status + "): " + Target.Id + " (" + Target.Name + ")  -> " + tracker);
        }

        private void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")  -> " + tracker);
        }
    }
}
