using UnityEngine;
using DG.Tweening;

public class WallBallGameCacheManager : SingletonBehaviour<WallBallGameCacheManager> {
	public int currentRetryTimes = 0;
}
