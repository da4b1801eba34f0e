/*
 * Generic base for map roles that carry a typed info record. UpdateInfo stores the record and
 * applies its scale. OnUpdate, called by the manager, turns the object on, places it at its
 * latitude and longitude, and picks a facing once: toward the player if mLookForwardMain is set,
 * otherwise a seeded random yaw. CheckEnterScene uses waysToEnter to choose a distance check, a
 * Bluetooth scan or an image scan. The distance and Bluetooth paths end in
 * GloSceneManager.EnterScene or a notice.
 */
using UnityEngine;
/// <summary>
/// Map role temp.
/// </summary>
public class MapRoleTemp<T>: MapRoleBase where T: MapRoleBaseInfo {
	/// <summary>
	/// 生成角色时，随机种子
	/// </summary>
	protected static int gRandomSeed = 100;
    /// <summary>
    /// 角色朝向主角
    /// </summary>
	public bool mLookForwardMain = false;
    /// <summary>
    /// 角色信息
    /// </summary>
	protected T mRoleInfo;
    /// <summary>
    /// 是否是随机方向
    /// </summary>
	protected bool mRandomDirection = false;

	public override void UpdateInfo<T2>(T2 info) {
		// mRoleInfo is null when info is not a T; the scale is read from info directly.
		mRoleInfo = info as T;
        transform.localScale = Vector3.one * info.mapmodelscale;
	}
	public override void OnUpdate() {
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
		//设置位置
		Vector3 position;
		// When the location can't be mapped to a world position the role is hidden, and a later
		// successful update shows it again.
		if (SingletonBehaviour<MapManager>.Instance.LocationToWorldPosition (mRoleInfo.latitude, mRoleInfo.longitude, out position)) {
			transform.position = position;
			if (mLookForwardMain) {
				// Random.InitState reseeds Unity's global generator, which any other code drawing
				// random values also uses.
				Random.InitState(gRandomSeed+=100);
				// Aims at a point 30 units above the main role, so GetMainRole must already return
				// a role.
				Vector3 mainRoleLocalPos = SingletonBehaviour<MapRoleManager>.Instance.GetMainRole().transform.localPosition+new Vector3 (0, 30, 0);
				Vector3 forwardDir = mainRoleLocalPos - transform.localPosition;
				transform.localRotation = Quaternion.LookRotation (forwardDir);
				// The facing is chosen only once, because after this both branches are skipped.
				mLookForwardMain = false;
				mRandomDirection = true;
			}else if (mRandomDirection == false) {
				Random.InitState(gRandomSeed+=100);
				transform.localRotation = Quaternion.Euler (new Vector3(0, Random.Range(0,360), 0));
				mRandomDirection = true;
			}
		} else {
			gameObject.SetActive(false);
		}
    }
    /// <summary>
    /// 获取角色信息
    /// </summary>
    public T GetRoleInfo() { return mRoleInfo; }
    /// <summary>
    /// Creature静态类的共有方法
    /// 检查某个玩家能否进入场景
    /// </summary>
    protected void CheckEnterScene() {
        // Codes other than "0", "1" and "2" do nothing.
        switch (mRoleInfo.waysToEnter){
            case "0": EnterSceneWithDistance(); break;
            case "1": ScanBlueTooth(); break;
            case "2": ScanTexture(); break;
        }
	}
	/// <summary>
	/// 扫描蓝牙进入
	/// </summary>
	private void ScanBlueTooth() {
		// A missing or empty id list uses the scan overload without ids.
		if (mRoleInfo.bluetoothNum == null || mRoleInfo.bluetoothNum.Length == 0) {
			SingletonBehaviour<BluetoothManager>.Instance.ScanBlueTooch (ScanBlueToothOK);
		} else {
			SingletonBehaviour<BluetoothManager>.Instance.ScanBlueTooch (mRoleInfo.bluetoothNum,ScanBlueToothOK);
		}
	}
	/// <summary>
	/// 扫描蓝牙成功
	/// </summary>
	private void ScanBlueToothOK(bool ok,string device) {
		if (ok) {
			Singleton<GlobalDataManager>.Instance.SetSelectSceneInfo<T>(mRoleInfo);
			SingletonBehaviour<GloSceneManager>.Instance.EnterScene(mRoleInfo,SceneType.Game);
		} else {
			SingletonUI<NoticePanel>.Instance.Open(mRoleInfo.scanBluetoothErrorNotice);
		}
	}
	/// <summary>
	/// 扫描图片以进入场景
	/// </summary>
	private void ScanTexture() {
		gameObject.AddComponent<MapRoleScanLogic> ();
		InstanceBehaviour<MapRoleScanLogic>.Instance.OpenMapRoleScanUI (mRoleInfo);
	}
	/// <summary>
	/// 距离触发进入场景
	/// </summary>
	private void EnterSceneWithDistance() {
		if (IsInArea()) {
			SingletonBehaviour<GloSceneManager>.Instance.EnterScene(mRoleInfo,SceneType.Game);
		} else {
			SingletonUI<NoticePanel>.Instance.Open(mRoleInfo.enterRoleDistanceErrorNotice);
		}
	}
	/// <summary>
	/// 是否在玩家所在位置附近
	/// </summary>
	private bool IsInArea() {
		// Compares metres from DistanceMeters with enterRoleDistance; a role 80 m away with
		// enterRoleDistance 100 passes.
		return LocationManager.gLocation.DistanceMeters (new LocationCoor(mRoleInfo.latitude,mRoleInfo.longitude)) <= mRoleInfo.enterRoleDistance;
	}
}
