using UnityEngine;

/// <summary>
/// Award pickup that, on any trigger contact, plays its disappear animation, is destroyed three
/// seconds later and grants awardData.
/// </summary>
public class wallball_goods_wayaward:MonoBehaviour {
	public jsondata_level_award_data awardData;

	protected virtual void OnTriggerEnter(Collider other) {
		this.gameObject.GetComponentInChildren<Animator>().Play("disappear");
		GameObject.Destroy(this.gameObject, 3);

		SingletonBehaviour<WallBallAwardGoodsManager>.Instance.RequestOneAward(awardData);
	}
}
