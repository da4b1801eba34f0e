/*
 * Snaps the main camera to a fixed offset of (3, 5, -3) from the ball. It does so once in
 * OnBeginFollow, then every late update until OnStopFollow clears the flag.
 */
using UnityEngine;

public class WallBallCameraManager : SingletonBehaviour<WallBallCameraManager> {
	protected GameObject mMainCamera;
	protected bool mFollow = false;

	protected override void DoInit() {
		mMainCamera = Camera.main.gameObject;
	}

	public void OnBeginFollow() {
		mFollow = true;

		mMainCamera.transform.position = SingletonBehaviour<WallBallRoleManager>.Instance.GetWallBallPoint() + new Vector3(3, 5, -3);
	}

	public void OnStopFollow() {
		mFollow = false;
	}

	protected override void DoLateUpdate(float delta) {
		if(!mFollow) { return; }

		Vector3 pos = SingletonBehaviour<WallBallRoleManager>.Instance.GetWallBallPoint() + new Vector3(3, 5, -3);
		mMainCamera.transform.position = pos;
	}
}
