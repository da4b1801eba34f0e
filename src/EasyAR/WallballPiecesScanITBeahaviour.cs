/*
 * Image target behaviour for the shard scan screen. In Awake it subscribes its own handlers to the
 * base class's found, lost, load and unload events and logs each one. When the target is found, it
 * tells the wallball_piecesscan UI that the scan succeeded.
 */
using UnityEngine;
using EasyAR;

namespace EasyAR
{
    public class WallballPiecesScanITBeahaviour : ImageTargetBaseBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            // The handlers are attached after base.Awake has run, and each one logs the Id of this
            // behaviour's own Target.
            TargetFound += OnTargetFound;
            TargetLost += OnTargetLost;
            TargetLoad += OnTargetLoad;
            TargetUnload += OnTargetUnload;
            this.Storage = StorageType.Absolute;
        }

        void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Found: " + Target.Id);
            // This is the only handler that reaches game state; lost, load and unload only write
            // to the log.
            InstanceUI<wallball_piecesscan>.Instance.ScanSuccess();
        }

        void OnTargetLost(TargetAbstractBehaviour behaviour)
        {
            Debug.Log("Lost: " + Target.Id);

        }

        void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Load target (" + status + "): " + Target.Id + " (" + Target.Name + ")  -> " + tracker);
        }

        void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")  -> " + tracker);
        }
    }
}
