/*
 * Image target for one video picture. When it is found, it only locks further scans through
 * ScanSuccess("1"). When it is lost, it removes all scan targets and opens the video panel,
 * passing imageId as the panel's playlist index, so imageId must match one of the slots the panel
 * fills.
 */
using System;
using UnityEngine;
using RenderHeads.Media.AVProVideo.Demos;
namespace EasyAR
{
    public class MapScanVideoITBehaviour : ImageTargetBaseBehaviour
    {
        public int imageId;

            
        protected override void Awake()
        {
            base.Awake();
            TargetFound += OnTargetFound;
            TargetLost += OnTargetLost;
            TargetLoad += OnTargetLoad;
            TargetUnload += OnTargetUnload;
            Storage = StorageType.Absolute;
        }

        private void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Found: " + Target.Id);
            InstanceUI<MapScan>.Instance.ScanSuccess("1");
        }

        private void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Lost: " + Target.Id);
            InstanceUI<MapScan>.Instance.DestoryTarget();
            // setVideoIndex is called right after the panel is created, before the panel's Start
            // runs, and Start reads that index to open the first file.
            GameObject videoPlayPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("mapscanvideoplaypanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            videoPlayPanel.GetComponent<MapScanVideoPlayControl>().setVideoIndex(imageId);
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
