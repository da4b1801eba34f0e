/*
 * Player panel for the scanned videos, built on an AVPro MediaPlayer. Start subscribes to player
 * events, syncs the volume slider and auto-start toggle, fills five video paths and opens the one
 * at _VideoIndex. The UI callbacks map buttons, toggles and sliders onto the player's Control, and
 * Update keeps the seek slider at the current playback fraction. The back button resets MapScan
 * for a new scan and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo.Demos;
using EasyAR;
namespace RenderHeads.Media.AVProVideo.Demos
{
    public class MapScanVideoPlayControl : MonoBehaviour
    {
        private bool videoControlState = false;//  地图视频播放控制组件是否打开;
        public MediaPlayer _mediaPlayer;
        public Slider _videoSeekSlider;
        /// <summary>
        /// Holds the last slider position written by Update; OnVideoSeekSlider compares against it
        /// to tell a user drag from Update's own writes.
        /// </summary>
        private float _setVideoSeekSliderValue;
        /// <summary>
        /// Records whether playback was running when a drag began, so OnVideoSliderUp resumes only
        /// in that case.
        /// </summary>
        private bool _wasPlayingOnScrub;

        public Slider _audioVolumeSlider;

        private float _setAudioVolumeSliderValue;

        public Toggle _AutoStartToggle;
        public Toggle _MuteToggle;
        /// <summary>
        /// Five absolute video paths filled in Start; _VideoIndex must lie between 0 and 4.
        /// </summary>
        private string[] _videoFiles=new string[5];
        private int _VideoIndex;
        public void OnOpenVideoFile()
        {
                _mediaPlayer.m_VideoPath = string.Empty; // WORKAROUND FOR UWP: need to set it empty or else event isn't created properly (OpenVideoFromFile doesn't trigger 'Unloaded' state!)
                _mediaPlayer.m_VideoPath = _videoFiles[_VideoIndex];
                // An empty path closes the player and resets the index to the first video instead
                // of opening anything.
                if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
                {
                    _mediaPlayer.CloseVideo();
                    _VideoIndex = 0;
                }
                else
                {
                    // Opens with auto-play matching the toggle, which Start has already set from
                    // m_AutoStart.
                    _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
                }
        }
        /// <summary>
        /// 用来视频播放列表索引的
        /// </summary>
        /// <param name="index"></param>
        public void setVideoIndex(int index)
        {
            _VideoIndex = index;
        }
        /// <summary>
        /// 退出抛出EasyAR视频播放界面
        /// </summary>
        public void didClickVideoPlayPanelBackBtn()
        {
            // Resets MapScan before closing, so the targets are rebuilt and the scan buttons come
            // back.
            InstanceUI<MapScan>.Instance.ResetScan();
            UIManager.CloseUI(this.gameObject);
        }
        public void OnAutoStartChange()
        {
            // Writes only when the values differ, so Start setting the toggle from m_AutoStart is
            // not written back.
            if (_mediaPlayer && _AutoStartToggle && _AutoStartToggle.enabled && _mediaPlayer.m_AutoStart != _AutoStartToggle.isOn)
            {
                _mediaPlayer.m_AutoStart = _AutoStartToggle.isOn;
            }
        }
        public void OnMuteChange()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.MuteAudio(_MuteToggle.isOn);
            }
        }
        public void OnPlayButton()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.Play();
            }
        }

        public void OnPauseButton()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.Pause();
            }
        }

        public void OnVideoSeekSlider()
        {
            if (_mediaPlayer && _videoSeekSlider && _videoSeekSlider.value != _setVideoSeekSliderValue)
            {
                // The slider runs from 0 to 1 and maps onto milliseconds, so 0.25 on an 8000 ms
                // video seeks to 2000 ms. The value check skips seeks caused by Update setting the
                // slider.
                _mediaPlayer.Control.Seek(_videoSeekSlider.value * _mediaPlayer.Info.GetDurationMs());
            }
        }

        public void OnVideoSliderDown()
        {
            if (_mediaPlayer)
            {
                // Pauses for the drag and seeks at once to the pressed position.
                _wasPlayingOnScrub = _mediaPlayer.Control.IsPlaying();
                if (_wasPlayingOnScrub)
                {
                    _mediaPlayer.Control.Pause();
                }
                OnVideoSeekSlider();
            }
        }

        public void OnVideoSliderUp()
        {
            if (_mediaPlayer && _wasPlayingOnScrub)
            {
                _mediaPlayer.Control.Play();
                _wasPlayingOnScrub = false;
            }
        }
        public void OnAudioVolumeSlider()
        {
            if (_mediaPlayer && _audioVolumeSlider && _audioVolumeSlider.value != _setAudioVolumeSliderValue)
            {
                _mediaPlayer.Control.SetVolume(_audioVolumeSlider.value);
            }
        }
        public void OnRewindButton()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Control.Rewind();
            }
        }

        // Use this for initialization
        void Start()
        {
            if (_mediaPlayer)
            {
                _mediaPlayer.Events.AddListener(OnVideoEvent);

                if (_audioVolumeSlider)
                {
                    float volume = _mediaPlayer.Control.GetVolume();
                    // Recording the volume before assigning the slider makes OnAudioVolumeSlider's
                    // equality check skip any change event this assignment raises.
                    _setAudioVolumeSliderValue = volume;
                    _audioVolumeSlider.value = volume;
                }

                // The toggle is set from the player before OnOpenVideoFile reads it as the
                // auto-start flag.
                _AutoStartToggle.isOn = _mediaPlayer.m_AutoStart;
                
                _videoFiles[0] = EasyARTools.GetARDataPath("pyx.mp4", ResourceSource.lobby);
                _videoFiles[1] = EasyARTools.GetARDataPath("msv1.mp4", ResourceSource.lobby);
                _videoFiles[2] = EasyARTools.GetARDataPath("msv2.mp4", ResourceSource.lobby);
                _videoFiles[3] = EasyARTools.GetARDataPath("msv3.mp4", ResourceSource.lobby);
                _videoFiles[4] = EasyARTools.GetARDataPath("msv4.mp4", ResourceSource.lobby);
                videoControlState = false;
    
                // Uses whatever index setVideoIndex stored before Start ran, or 0 if it was never
                // called.
                OnOpenVideoFile();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Guards against a missing player or an unknown or zero duration, which would
            // otherwise divide by zero below.
            if (_mediaPlayer && _mediaPlayer.Info != null && _mediaPlayer.Info.GetDurationMs() > 0f)
            {
                float time = _mediaPlayer.Control.GetCurrentTimeMs();
                float position = time / _mediaPlayer.Info.GetDurationMs();

                // Set before the slider, so OnVideoSeekSlider sees a match and does not seek back
                // to where playback already is.
                _setVideoSeekSliderValue = position;
                _videoSeekSlider.value = position;
            }
        }

        public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
        {
            // Every case is empty, so each event is only logged below.
            switch (et)
            {
                case MediaPlayerEvent.EventType.ReadyToPlay:
                    break;
                case MediaPlayerEvent.EventType.Started:
                    break;
                case MediaPlayerEvent.EventType.FirstFrameReady:
                    break;
                case MediaPlayerEvent.EventType.FinishedPlaying:
                    break;
            }

            Debug.Log("Event: " + et.ToString());
        }
    }
}
