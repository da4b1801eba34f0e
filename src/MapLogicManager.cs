/*
 * Starts up the map scene. On init it opens the full-screen map main UI on the top layer, and on
 * Start it attaches the map sub-managers to its own GameObject. Each frame it passes the frame
 * time to MapRoleManager, and on destroy it removes several of those managers.
 */
using UnityEngine;

/// <summary>
/// 地图逻辑管理器
/// </summary>
public class MapLogicManager : SingletonBehaviour<MapLogicManager> {
    protected override void DoInit() {
		SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_mainui> ("map_window_mainui",ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
    }

    // Use this for initialization

    void Start () {

		gameObject.AddComponent<MapRoleManager> ();
		gameObject.AddComponent<CompassManager> ();
		gameObject.AddComponent<LocationManager> ();
		gameObject.AddComponent<MapManager> ();
		gameObject.AddComponent<BluetoothManager> ();
        gameObject.AddComponent<map_window_tip_manager>();
    }
	
	// Update is called once per frame
	void Update () {
		SingletonBehaviour<MapRoleManager>.Instance.OnUpdate (Time.deltaTime);
	}
    void OnDestroy() {
        Destroy(SingletonBehaviour<LocationManager>.Instance);
        Destroy(SingletonBehaviour<BluetoothManager>.Instance);
        Destroy(SingletonBehaviour<MapManager>.Instance);
        Destroy(SingletonBehaviour<CompassManager>.Instance);
        Destroy(SingletonBehaviour<map_window_tip_manager>.Instance);
    }
}
