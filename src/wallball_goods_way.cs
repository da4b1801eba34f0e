/*
 * Base way tile. OnInit parents it under the map's way parent, turns it flat with a -90° X
 * rotation and hides it until the map manager places it. The manager places tiles with
 * OnToPosition, drops them with OnFall and swaps their look with ResetStyle.
 */
using UnityEngine;
using System.Collections.Generic;

public class wallball_goods_way:MonoBehaviour {
	protected WallBallMapManager mManager;
	public List<Material> tileTwoMats = new List<Material>();
	public List<Material> tileMats = new List<Material>();
	protected Material[] changedMats = new Material[2];

	public virtual void OnInit(WallBallMapManager manager) {
		mManager = manager;

		this.transform.SetParent(manager.mWayParent);
		this.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
		this.transform.localScale = Vector3.one;

		this.transform.gameObject.SetActive(false);
	}

	public void OnToPosition(Vector3 pos) {
		this.transform.localPosition = pos;
	}

	public void OnFall(float delta) {
		Vector3 pos = this.transform.localPosition;
		// Falls at 10 units per second, scaled by the frame delta passed in.
		pos.y -= 10 * delta;
		this.transform.localPosition = pos;
	}

	/// <summary>
	/// styleIndex must be valid in both material lists; slot 0 takes the two-tile material and slot
	/// 1 the single-tile one.
	/// </summary>
	public virtual void ResetStyle(int styleIndex) {
		changedMats[0] = tileTwoMats[styleIndex];
		changedMats[1] = tileMats[styleIndex];

		this.transform.GetComponent<MeshRenderer>().materials = changedMats;
	}
}
