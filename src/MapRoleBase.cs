using UnityEngine;
/// <summary>
/// 角色的基础类
/// role = base(info) + modle;
/// </summary>
public class MapRoleBase : MonoBehaviour {

	public virtual void UpdateInfo<T2>(T2 info) where T2: MapRoleBaseInfo {
		
	}
	public virtual void OnClick() {

	}
	public virtual void OnUpdate() {
		
	}
}

[System.Serializable]
public class MapRoleBaseInfo: enter_scene_info {
	/// <summary>
	/// 角色ID.
	/// </summary>
	public int id;
	/// <summary>
	/// 角色类型
	/// </summary>
	public int type;
	/// <summary>
	/// 是真实位置还是模拟的.
	/// </summary>
	public int locationtype;
	/// <summary>
	/// 经度.
	/// </summary>
	public double longitude;
	/// <summary>
	/// 纬度.
	/// </summary>
	public double latitude;
	/// <summary>
	/// Gets or sets the name of the modelname.
	/// </summary>
	/// <value>The name of the modelname.</value>
	public string modelname;
	/// <summary>
	/// Gets or sets the name.
	/// </summary>
	/// <value>The name.</value>
	public string name;
	/// <summary>
	/// 描述.
	/// </summary>
	public string desc;

    public float mapmodelscale;
    /// <summary>
    /// MapRoleInfo 实现接口
    /// </summary>
    public string waysToEnter;
    public float enterRoleDistance;      //0:距离触发
	public string identifyPicName;
	public string[] bluetoothNum;
	public string enterRoleDistanceErrorNotice;
	public string scanBluetoothErrorNotice;
}
[System.Serializable]
public class bluetooth
{
	public string bluetooth_num;
}
