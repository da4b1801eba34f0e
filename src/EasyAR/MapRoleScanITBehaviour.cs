/*
 * Sets up an image target whose detection ends the scan. When the tracker finds it, the scan
 * window is removed and the game scene for the currently selected map role is entered. The lost,
 * load and unload events only log. Storage is set to absolute.
 */
namespace EasyAR
{
    using UnityEngine;
    public class MapRoleScanITBehaviour : ImageTargetBaseBehaviour
    {
        protected override void Awake()
        {
            base.Awake();
            // The scene info comes from whatever GlobalDataManager holds as the selected scene,
            // not from the detected target. The scan UI is deleted before the scene switch starts.
            TargetFound += delegate (TargetAbstractBehaviour behaviour) { Debug.Log("Found: " + Target.Id); InstanceBehaviour<MapRoleScanLogic>.Instance.DeleteMapRoleScanUI();
                MapRoleBaseInfo info = Singleton<GlobalDataManager>.Instance.GetSelectSceneInfo<MapRoleBaseInfo>();
                SingletonBehaviour<GloSceneManager>.Instance.EnterScene(info, SceneType.Game);
            };
            TargetLost += delegate (TargetAbstractBehaviour behaviour) { Debug.Log("Lost: " + Target.Id); };
            TargetLoad += delegate (ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status) { Debug.Log("Load target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker); };
            TargetUnload += delegate (ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status) { Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker); };
            // Matches the Absolute storage type that the scan panel passes when it sets up the
            // target from a full data path.
            Storage = StorageType.Absolute;
        }
    }
}
