/*
 * Image target for the picture card. On Awake it subscribes its own handlers to the tracker's
 * found, lost, load and unload events and switches storage to absolute paths. Only the found event
 * does more than log: it reports id "0" to MapScan.ScanSuccess, which loads the tree object and
 * removes every scan target.
 */
using System;
using UnityEngine;
namespace EasyAR
{
    public class MapScanITBehaviour : ImageTargetBaseBehaviour
    {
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
            // ScanSuccess ignores this while a scan is already being handled, so repeated found
            // events do nothing until ResetScan runs.
            InstanceUI<MapScan>.Instance.ScanSuccess("0");
        }

        private void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Lost: " + Target.Id);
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
