/*
 * Ties this image target, loaded from an absolute data path, to the rabbit fish animation. Finding
 * the target hides the science scan panel and restarts the fish child's swim from its start.
 * Losing the target shows the panel again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace EasyAR
{
	public class ScienceFFRabbitFishITBehaviour : ImageTargetBaseBehaviour
	{
		protected override void Awake ()
		{
			base.Awake ();
			
			this.TargetFound += OnTargetFound;
			this.TargetLost += OnTargetLost;
			this.TargetLoad += OnTargetLoad;
			this.TargetUnload += OnTargetUnload;

			//load image target
			this.Storage = StorageType.Absolute; 
			this.Path = EasyARTools.GetARDataPath ("04foxfacerabbitfish.jpg",ResourceSource.game); 
		}




		private void OnTargetFound (TargetAbstractBehaviour behaviour)
		{
			UnityEngine.Debug.Log ("Found: " + this.Target.Id);
			UnityEngine.Transform scanpanel = UnityEngine.GameObject.Find ("Canvas").transform.Find ("sciencescanpanel");
			// The panel is deactivated rather than destroyed. Transform.Find also reaches inactive
			// children, so OnTargetLost can find it and switch it back on.
			if (scanpanel != null) scanpanel.gameObject.SetActive(false);
			// This restarts the swim from posx 0 each time the target is found, even in
			// mid-animation.
			this.transform.Find("FoxFace_Rabbit_Fish_01").GetComponent<ScienceFFRabbitFishAnimationControl>().resetFish();

		}

		private void OnTargetLost (TargetAbstractBehaviour behaviour)
		{
			UnityEngine.Debug.Log ("Lost: " + this.Target.Id);
			UnityEngine.Transform scanpanel = UnityEngine.GameObject.Find ("Canvas").transform.Find ("sciencescanpanel");
			if (scanpanel != null) scanpanel.gameObject.SetActive(true);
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
