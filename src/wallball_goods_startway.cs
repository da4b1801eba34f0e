/*
 * Way tile variant scaled five by five on its plane that starts inactive, like the base tile.
 */
using UnityEngine;

public class wallball_goods_startway:wallball_goods_way {
	public override void OnInit(WallBallMapManager manager) {
		mManager = manager;

		this.transform.SetParent(manager.mWayParent);
		this.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
		this.transform.localScale = new Vector3(5, 5, 1);
		
		this.transform.gameObject.SetActive(false);
	}
}
