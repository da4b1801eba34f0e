/*
 * Way tile variant, five units wide, that scrolls its arrow texture sideways every frame and stays
 * active after init.
 */
using UnityEngine;

public class wallball_goods_reviveway:wallball_goods_way {
	public MeshRenderer mArrow;

	public override void OnInit(WallBallMapManager manager) {
		mManager = manager;

		this.transform.SetParent(manager.mWayParent);
		this.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
		this.transform.localScale = new Vector3(5, 1, 1);
	}

	private void Update() {
		// The offset grows by elapsed seconds, so the arrow moves one texture width per second.
		mArrow.material.mainTextureOffset += new Vector2(Time.deltaTime, 0);
	}
}
