/*
 * Player avatar: each OnUpdate faces the compass heading and sits at the current location, and the
 * avatar goes back to Idle 1.5 s after the last PlayRun.
 */
using UnityEngine;

public class MapRole_Main : MapRoleBase {
	/// <summary>
	/// 跑动标志，动画之间平滑过渡
	/// </summary>
	protected bool mRuning = false;
	/// <summary>
	/// 变化所经过的时间
	/// </summary>
	protected float mChangeTime = 0;
	/// <summary>
	/// 动画控制器
	/// </summary>
	public Animator mAnimation;

	private void UpdateRun(){
		if (mRuning) {
			// Each PlayRun resets mChangeTime, so steady location updates keep the avatar running;
			// a last update at 10.0 s returns it to Idle at 11.5 s. realtimeSinceStartup ignores
			// timeScale.
			if(Time.realtimeSinceStartup - mChangeTime >= 1.5f){
				mAnimation.Play("Idle");
				mRuning = false;
			}
		}
	}
	public void PlayRun(){
		mChangeTime = Time.realtimeSinceStartup;
		// If Run is already playing, only the timer is refreshed, so the clip is not restarted.
		if (mAnimation.GetCurrentAnimatorStateInfo (0).IsName("Run") == false) {
			mAnimation.Play("Run");
			mRuning = true;
		}
	}
	/// <summary>
	/// 在角色列表之中更新
	/// </summary>
	public override void OnUpdate() {
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
		UpdateRun ();
		//设置朝向
		transform.localRotation = Quaternion.Euler(new Vector3 (0, SingletonBehaviour<CompassManager>.Instance.GetDegree (), 0));
		//设置位置
		Vector3 position;
		if (SingletonBehaviour<MapManager>.Instance.LocationToWorldPosition (LocationManager.gLocation.latitude, LocationManager.gLocation.longitude, out position)) {
			transform.position = position;
		}
	}
}
