/*
 * Ties the puffer fish image target to the science scan UI. Awake subscribes the four tracking
 * handlers and points the target at 06pufferfish.jpg by absolute path. Finding the image hides the
 * Canvas child sciencescanpanel and restarts the swim of the child PufferFish_02. Losing the image
 * shows that panel again, and load and unload only log.
 */
using UnityEngine;

namespace EasyAR
{
    public class SciencePufferFishITBehaviour : ImageTargetBaseBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            TargetFound += OnTargetFound;
            TargetLost += OnTargetLost;
            TargetLoad += OnTargetLoad;
            TargetUnload += OnTargetUnload;

			Storage = StorageType.Absolute;
			Path = EasyARTools.GetARDataPath("06pufferfish.jpg",ResourceSource.game);
        }

        private void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Found: " + Target.Id);

			Transform scanpanel = GameObject.Find("Canvas").transform.Find("sciencescanpanel");

			if (scanpanel != null) scanpanel.gameObject.SetActive(false);
			//播放鱼类动画
			transform.Find("PufferFish_02").GetComponent<SciencePufferFishAnimationControl>().resetFish();

        }

        private void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Lost: " + Target.Id);

			// Showing the panel again lets the user rescan. If the puffer fish detail step has
			// already destroyed it, Find returns null and nothing changes.
			Transform scanpanel = GameObject.Find("Canvas").transform.Find("sciencescanpanel");

			if (scanpanel != null) scanpanel.gameObject.SetActive(true);


        }

        private void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Load target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker);
        }

        private void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker);
        }
    }
}
