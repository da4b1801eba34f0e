/*
 * Video player that, on Awake, builds its absolute path from videoname through EasyARTools and is
 * set to open on start and play automatically at a 0.1 scale base.
 */
using UnityEngine;
namespace EasyAR
{
    public class MapScanVideoBehaviour : VideoPlayerBaseBehaviour
    {
        public string videoname;
        protected override void Awake()
        {
            base.Awake();
            Storage = StorageType.Absolute;
            Path = EasyARTools.GetARDataPath(videoname, ResourceSource.lobby);
            EnableAutoPlay = true;
            OpenWhenStart = true;
            VideoScaleFactorBase = 0.1f;
        }

    }
}
