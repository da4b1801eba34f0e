/*
 * Keeps the map roles in step with the server and the player's location. When LocationManager
 * reports a fix, LocationOK centres the map and loads the hidden player model, and after a
 * one-second coroutine it enables polling. DoUpdate then asks the server for nearby roles every
 * ten seconds and raycasts screen taps onto roles. Each reply builds a new dictionary keyed by id:
 * existing role objects are reused by id, new ones come from prefabs, and whatever remains in the
 * old dictionary is destroyed. UpdateMap, installed as MapRender.gRenderOverDelegate, tilts and
 * turns the role parents to match the map camera and lets each role place itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图上的所有角色的管理器
/// </summary>
public class MapRoleManager : SingletonBehaviour<MapRoleManager> {
	/// <summary>
	/// 地图上所有角色节点
	/// </summary>
	[HideInInspector]
	public Transform mCharacterParent;
	/// <summary>
	/// 地图上用于检测角色的点击事件的面板
	/// </summary>
	[HideInInspector]
	public Transform mMapPalneClick;
    /// <summary>
    /// 是否能获取角色
    /// </summary>
    protected bool mCanUpdateMapRoles;
    /// <summary>
    /// 能否更新地图
    /// </summary>
	protected bool mCanUpdateMap = false;
    /// <summary>
    /// 主角
    /// </summary>
	protected MapRole_Main mMainRole;
    /// <summary>
    /// 更新地图角色流逝的时间
    /// </summary>
    protected float mUpdateMapRolesWaitTime = 10f;
    /// <summary>
    /// 地图上的当前的坐标
    /// </summary>
	protected LocationCoor mLocationCoor = new LocationCoor(0d, 0d);
    /// <summary>
    /// 地图上的所有角色
    /// </summary>
    protected Dictionary<int, MapRoleBase> mRoles = new Dictionary<int, MapRoleBase>();

    /// <summary>
    /// Needs scene objects tagged "MapRole" and "MapRoleClickPlane". The plain assignments replace
    /// any handlers already stored in those static delegate fields.
    /// </summary>
    protected override void DoInit() {
        mCharacterParent = GameObject.FindGameObjectWithTag("MapRole").transform;
        mMapPalneClick = GameObject.FindGameObjectWithTag("MapRoleClickPlane").transform;
        MapRender.gRenderOverDelegate = UpdateMap;
        LocationManager.gLocationDelegate = LocationOK;
        LocationManager.gUpdateLocationDelegate = LocationUpdate;
    }

    protected override void DoUpdate(float deltaTime) {
        // Neither polling nor tap handling runs until LateToRequestRoles sets this flag.
        if (!mCanUpdateMapRoles) return;
        UpdateMapRoles(deltaTime);
        UpdateOnClickMapRole();
    }

    /// <summary>
    /// 获取主角
    /// </summary>
    public MapRole_Main GetMainRole() { return mMainRole; }
    /// <summary>
    /// 通过类型获取角色
    /// </summary>
    public MapRoleBase GetRole(System.Type type) {
        // Returns the first role whose exact runtime type matches, so subclasses don't count.
        // Dictionary order decides which role comes back when several share a type.
        foreach (MapRoleBase role in mRoles.Values){
            if (type == role.GetType()) {
                return role;
            }
        }
        return null;
    }
	/// <summary>
	/// 从服务器获取地图角色
	/// </summary>
	private void UpdateMapRoles(float deltaTime) {
        // LateToRequestRoles sets the timer to 0, so the first request goes out on the first
        // enabled frame. After that the request is reset to 10 and reduced in the same frame; with
        // 0.5 s frames the next request comes 20 frames later.
        if (mUpdateMapRolesWaitTime <= 0) {
            RequestMapRoles(LocationManager.gLocation);
            mUpdateMapRolesWaitTime = 10f;
        }
        mUpdateMapRolesWaitTime -= deltaTime;
    }
    /// <summary>
    /// 更新玩家点击地图角色
    /// </summary>
    private void UpdateOnClickMapRole() {
        //地图在开始移动或正在移动，触摸不可用
		if (SingletonBehaviour<MapManager>.Instance.mMapTouch.mIsOperateMaping) return;
        //判断是否点击屏幕
        if (GameTools.IsClickDownScreen() == false || GameTools.IsClickOnUI()) {
            return;
        }
        //开始射线检测
        Ray ray = SingletonBehaviour<MapManager>.Instance.mRoleCamera.ScreenPointToRay(GameTools.GetClickScreenPoint());
        RaycastHit hitInfo;
        // The ray reaches 5000 units and only hits colliders on the "MapObject" layer. The hit
        // transform itself must carry the MapRoleBase component.
        if (Physics.Raycast(ray, out hitInfo, 5000f,1<<LayerMask.NameToLayer("MapObject"))) {
            MapRoleBase role = hitInfo.transform.GetComponent<MapRoleBase>();
            if (role) {
                role.OnClick();
            }
        }
    }
	/// <summary>
	/// 从网络上请求地图角色
	/// </summary>
	private void RequestMapRoles(LocationCoor location) {
		// The values longitude, latitude and the user's customID follow in the same order as the
		// names listed in the path.
		SingletonBehaviour<MessageManager>.Instance.HttpSend("/wizarduration/wizardRequest?longitude;latitude;customerId",RequestMapRolesOK,null,EncryType.DES,location.longitude,location.latitude,Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }
	/// <summary>
	/// 请求地图角色成功
	/// </summary>
	private void RequestMapRolesOK(HttpRespondData data) {
		string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond,EncryType.DES);
		jsondata_request_map roleInfos = JsonUtility.FromJson<jsondata_request_map>(json);
		// A flag of 0 drops the reply and leaves the current roles untouched.
		if(roleInfos.flag == 0){
			return;
		}
		// CreateRole moves reused roles out of mRoles into this new dictionary. Once every list is
		// done, mRoles holds only roles missing from the reply, and the loop below destroys them.
		Dictionary<int, MapRoleBase> roles = new Dictionary<int, MapRoleBase>();
		CreateRoles (roles, roleInfos.result.Chest);
		CreateRoles (roles, roleInfos.result.store);
		CreateRoles (roles, roleInfos.result.Wizard);
		CreateRoles (roles, roleInfos.result.flyhb);
		CreateRoles (roles, roleInfos.result.wallball);
		CreateRoles (roles, roleInfos.result.yellowrace);
		CreateRoles (roles, roleInfos.result.qiqiu);
		CreateRoles (roles, roleInfos.result.jump);
		foreach(MapRoleBase role in mRoles.Values){
			if(role != null){
				Destroy (role.gameObject);
			}
		}
		mRoles = roles;
    }
	/// <summary>
	/// 创建主角
	/// </summary>
	private void CreateMainRole() {
		// The model is parented beside the role container, not inside it, scaled 20x and left
		// inactive. MapRole_Main.OnUpdate turns it on the first time UpdateMap runs.
		mMainRole = SingletonBehaviour<ResourceManager>.Instance.GetResource<MapRole_Main>(ResourceSource.lobby,"prefab/model/","selfbody");
		mMainRole.transform.SetParent (mCharacterParent.parent);
		mMainRole.transform.localPosition = Vector3.zero;
		mMainRole.transform.localRotation = Quaternion.identity;
		mMainRole.transform.localScale = Vector3.one * 20f;
		mMainRole.gameObject.SetActive (false);
    }
	/// <summary>
	/// 创建角色
	/// </summary>
	private void CreateRoles<T>(Dictionary<int, MapRoleBase> roles,IList<T> list) where T : MapRoleBaseInfo {
		// A category missing from the reply arrives as null and is skipped.
		if (list == null)
			return;
		foreach(T roleInfo in list){
			CreateRole (roles, roleInfo);
		}
	}
	/// <summary>
	/// 创建角色
	/// </summary>
	private void CreateRole<T>(Dictionary<int, MapRoleBase> roles, T roleInfo) where T : MapRoleBaseInfo {
		//基础角色是否已创建
		if (mRoles.ContainsKey (roleInfo.id)) {
			MapRoleBase role = mRoles [roleInfo.id];
			// A pooled role whose object was destroyed compares equal to null, so that id is left
			// out of this round. Because it is no longer tracked, the next reply creates it again.
			if (role == null)
				return;
			// Ids must be unique across every category of one reply, because Dictionary.Add throws
			// on a repeat.
			roles.Add (roleInfo.id, role);
			mRoles.Remove (roleInfo.id);
		} else {
			// New roles get their info and start inactive; their first OnUpdate places them and
			// shows them.
			MapRoleBase role = SingletonBehaviour<ResourceManager>.Instance.GetResource<MapRoleBase>(ResourceSource.lobby, "prefab/model/", roleInfo.modelname);
			role.transform.SetParent(mCharacterParent);
			role.UpdateInfo (roleInfo);
			role.gameObject.SetActive (false);
			roles.Add (roleInfo.id, role);
		}
	} 
	/// <summary>
	/// 定位成功的回调
	/// </summary>
	private void LocationOK(LocationCoor lastloction,LocationCoor location) {
		// MoveToLatLng takes latitude first, while the role request sends longitude first.
		SingletonBehaviour<MapManager>.Instance.mMapNative.MoveToLatLng(location.latitude,location.longitude);	
		CreateMainRole();
		mCanUpdateMap = true;
		StartCoroutine(LateToRequestRoles());
    }
	/// <summary>
	/// 更新定位的回调
	/// </summary>
	private void LocationUpdate(LocationCoor lastloction,LocationCoor location) {
		// Only a real change of coordinates animates the map and plays the run animation. This
		// needs mMainRole, which LocationOK creates.
		if (lastloction.latitude != location.latitude || lastloction.longitude != location.longitude) {
			SingletonBehaviour<MapManager>.Instance.mMapNative.MoveToLatLngAnimation(lastloction,location);
			mMainRole.PlayRun();
		}
	}
	/// <summary>
	/// 定位以后向服务器请求角色信息
	/// </summary>
	private System.Collections.IEnumerator LateToRequestRoles() {
		yield return new WaitForSeconds(1f);
		mUpdateMapRolesWaitTime = 0;
		mCanUpdateMapRoles = true;
    }
	/// <summary>
	/// 更新地图变化带动的角色变化
	/// </summary>
    private void UpdateMap() {
        // mCanUpdateMap becomes true only in LocationOK, so renders before the first fix are
        // ignored.
        if (!mCanUpdateMap)
            return;
		// The container's grandparent is tilted by the map camera rotation minus 70 degrees, and
		// its parent is turned by the negative map rotation, so roles follow the map's pitch and
		// heading. The click plane gets the same tilt so that taps line up with the roles. A
		// camera rotation of 70 gives no tilt.
		mCharacterParent.parent.parent.localPosition = Vector3.zero;
		mCharacterParent.parent.parent.localRotation = Quaternion.Euler(new Vector3 (SingletonBehaviour<MapManager>.Instance.mMapNative.GetRotationMapCamera()-70f, 0, 0));
		mMapPalneClick.localRotation = Quaternion.Euler (new Vector3 (SingletonBehaviour<MapManager>.Instance.mMapNative.GetRotationMapCamera() - 70f, 0, 0));
		mCharacterParent.parent.localPosition = Vector3.zero;
		mCharacterParent.parent.localRotation = Quaternion.Euler (new Vector3 (0, -SingletonBehaviour<MapManager>.Instance.mMapNative.GetRotationMap (), 0));
		if (mMainRole) {
			mMainRole.OnUpdate ();
		}
		foreach (MapRoleBase role in mRoles.Values) {
			if (role) {
				role.OnUpdate ();
			}
		}
    }
}
