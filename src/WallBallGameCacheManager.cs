/*
 * Holds a shared retry counter that starts at zero.
 */
using UnityEngine;

public class WallBallGameCacheManager : SingletonBehaviour<WallBallGameCacheManager> {
	public int currentRetryTimes = 0;
}
