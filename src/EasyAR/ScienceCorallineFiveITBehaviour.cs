/*
 * Puts the science scan panel into its video view while this image target is tracked, and selects
 * the video index for this target. Found hides the logo, slogan, picture, detail and exit buttons,
 * shows the video button and hands index 2 to the panel's ScienceScanPanelControl. Lost flips
 * those six children back and leaves the index alone. Load and unload results are only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace EasyAR
{
	public class ScienceCorallineFiveITBehaviour : ImageTargetBaseBehaviour
	{
		protected override void Awake ()
		{
			base.Awake ();
			
			this.TargetFound += OnTargetFound;
			this.TargetLost += OnTargetLost;
			this.TargetLoad += OnTargetLoad;
			this.TargetUnload += OnTargetUnload;
		}


		private void OnTargetFound (TargetAbstractBehaviour behaviour)
		{
			UnityEngine.Debug.Log ("Found: " + this.Target.Id);
			UnityEngine.Transform scanpanel = UnityEngine.GameObject.Find ("Canvas").transform.Find ("sciencescanpanel");
			// The panel is found by name under Canvas on every event. Before the enter panel adds
			// it, or after the fish detail view destroys it, the handler just returns.
			if (scanpanel == null) return;
			UnityEngine.GameObject panel = scanpanel.gameObject;
			panel.transform.Find ("logo").gameObject.SetActive (false);
			panel.transform.Find ("slogan").gameObject.SetActive (false);
			panel.transform.Find ("Image").gameObject.SetActive (false);
			panel.transform.Find ("detailBtn").gameObject.SetActive (false);
			panel.transform.Find ("exitBtn").gameObject.SetActive (false);
			panel.transform.Find ("videoBtn").gameObject.SetActive(true);

			// The Six target sends the same index 2, so both targets select one entry.
			panel.GetComponent<ScienceScanPanelControl> ().SetScienceVideoIndex (2);
		}

		private void OnTargetLost (TargetAbstractBehaviour behaviour)
		{
			UnityEngine.Debug.Log ("Lost: " + this.Target.Id);
			UnityEngine.Transform scanpanel = UnityEngine.GameObject.Find ("Canvas").transform.Find ("sciencescanpanel");
			if (scanpanel == null) return;
			UnityEngine.GameObject panel = scanpanel.gameObject;
			panel.transform.Find ("logo").gameObject.SetActive (true);
			panel.transform.Find ("slogan").gameObject.SetActive (true);
			panel.transform.Find ("Image").gameObject.SetActive (true);
			panel.transform.Find ("detailBtn").gameObject.SetActive (true);
			panel.transform.Find ("exitBtn").gameObject.SetActive (true);
			panel.transform.Find ("videoBtn").gameObject.SetActive(false);
		}
		
		private void OnTargetLoad (ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
		{
			UnityEngine.Debug.Log ("Load target (" + status + "): " + this.Target.Id + " (" + this.Target.Name + ")  -> " + tracker);
		}
		
		private void OnTargetUnload (ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
		{
			UnityEngine.Debug.Log ("Unload target (" + status + "): " + this.Target.Id + " (" + this.Target.Name + ")  -> " + tracker);
		}
	}


}
