/*
 * A panel that plays one of six step videos through an AVPro MediaPlayer. Start registers the
 * event logger, syncs the volume slider and auto-start toggle, builds the six file paths and opens
 * the video at _VideoIndex; setVideoIndex has to run before Start to affect that first video.
 * Update writes the playback fraction into the seek slider. Each _set*Value field holds the value
 * the code last wrote, so the slider callbacks can skip changes that did not come from the user.
 * The back button opens the matching earlier panel and destroys this one.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyAR;

namespace RenderHeads.Media.AVProVideo.Demos
{
	/// <summary>
	/// Controls an overlay UI to allow the playback of a video file
	/// </summary>
	public class VideoPlayPanelControl : MonoBehaviour
	{
		public MediaPlayer _mediaPlayer;
		public Slider _videoSeekSlider;
        private float _setVideoSeekSliderValue;
        private bool _wasPlayingOnScrub;
        public Slider _audioVolumeSlider;
        private float _setAudioVolumeSliderValue;
		public Toggle _AutoStartToggle;
		public Toggle _MuteToggle;

        int _VideoIndex;
        /// <summary>
        /// The paths are filled in Start with step-0 to step-5; the index picks one of them.
        /// </summary>
        string[] _videoFiles = new string[6];
		
		public void OnOpenVideoFile()
		{
            _mediaPlayer.m_VideoPath = "";
            _mediaPlayer.m_VideoPath = _videoFiles[_VideoIndex];
            // An empty path closes any open video and resets the index to 0.
            if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
            {
                _mediaPlayer.CloseVideo();
                _VideoIndex = 0;
                return;
            }
            _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
        }

        public void setVideoIndex(int index)
        {
            _VideoIndex = index;
            
        }

        public void didClickVideoPlayPanelBackBtn()
        {
            GameObject LayerdetailObj;
            // Index 0 returns to the layerbpanel. Any other index opens the detail panel with the
            // index shifted down by one, so video 3 shows image 2.
            if (_VideoIndex==0)
            {
                LayerdetailObj = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerbpanel", false);
            }
            else { 
                LayerdetailObj = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailpanel", false);
            }
            LayerdetailObj.SetActive(true);
            var Canvas = GameObject.Find("Canvas");
            LayerdetailObj.transform.SetParent(Canvas.transform);
            var anchor = new Vector2(0, 0);
            anchor = new Vector2(0.5f, 0.5f);
            LayerdetailObj.GetComponent<RectTransform>().anchorMin = anchor;
            LayerdetailObj.GetComponent<RectTransform>().anchorMax = anchor;
            LayerdetailObj.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            LayerdetailObj.GetComponent<RectTransform>().localScale = Vector3.one;
            // The new panel is centred on the Canvas with a fixed 720×1280 size.
            LayerdetailObj.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
            if (_VideoIndex!=0) { 
                LayerdetailObj.GetComponent<LayerDetailPanelControl>().setImageIndex(_VideoIndex - 1);
            } 

            Destroy(gameObject);
        }
        
		public void OnAutoStartChange()
		{
            if (_mediaPlayer && _AutoStartToggle && _AutoStartToggle.enabled)
            {
                if (_mediaPlayer.m_AutoStart != _AutoStartToggle.isOn)
                {
                    _mediaPlayer.m_AutoStart = _AutoStartToggle.isOn;
                }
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
            if (_mediaPlayer && _videoSeekSlider)
            {
                // A value equal to the one Update just wrote means the move came from playback, so
                // no seek is made. Otherwise the fraction is scaled to milliseconds; 0.25 of an
                // 80000 ms video seeks to 20000 ms.
                if (_videoSeekSlider.value != _setVideoSeekSliderValue)
                {
                    _mediaPlayer.Control.Seek(_videoSeekSlider.value * _mediaPlayer.Info.GetDurationMs());
                }
            }
        }
		
		public void OnVideoSliderDown()
		{
			if (_mediaPlayer)
			{
                // Playback is paused while scrubbing, and this flag makes OnVideoSliderUp resume
                // only if it was playing before.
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
			if (_mediaPlayer)
			{
				if (_wasPlayingOnScrub)
				{
                    _mediaPlayer.Control.Play();
					_wasPlayingOnScrub = false;
				}
			}
		}

		public void OnAudioVolumeSlider()
		{
			if (_mediaPlayer && _audioVolumeSlider)
			{
				if (_audioVolumeSlider.value != _setAudioVolumeSliderValue)
				{
                    _mediaPlayer.Control.SetVolume(_audioVolumeSlider.value);
				}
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

				// Set initial values
				if (_audioVolumeSlider)
				{
					float volume = _mediaPlayer.Control.GetVolume();
					// Storing the value before assigning it makes the slider callback that this
					// assignment fires see no change, so it does not set the volume again.
					_setAudioVolumeSliderValue = volume;
                    _audioVolumeSlider.value = volume;
				}

				// Update values
				_AutoStartToggle.isOn = _mediaPlayer.m_AutoStart;

                _videoFiles[0] = EasyARTools.GetARDataPath("step-0.mp4", ResourceSource.game);
                _videoFiles[1] = EasyARTools.GetARDataPath("step-1.mp4", ResourceSource.game);
                _videoFiles[2] = EasyARTools.GetARDataPath("step-2.mp4", ResourceSource.game);
                _videoFiles[3] = EasyARTools.GetARDataPath("step-3.mp4", ResourceSource.game);
                _videoFiles[4] = EasyARTools.GetARDataPath("step-4.mp4", ResourceSource.game);
                _videoFiles[5] = EasyARTools.GetARDataPath("step-5.mp4", ResourceSource.game);

                OnOpenVideoFile();

            }
		}

		// Update is called once per frame
		void Update()
		{
			if (_mediaPlayer)
			{
				if (_mediaPlayer.Info != null)
				{
					// Requiring a positive duration avoids dividing by zero before the media has
					// loaded; 30000 ms into a 120000 ms video sets the slider to 0.25.
					if (_mediaPlayer.Info.GetDurationMs() > 0f)
					{

						float time = _mediaPlayer.Control.GetCurrentTimeMs();
						var duration = _mediaPlayer.Info.GetDurationMs();
						var videoPlayRate = time / duration;

						_setVideoSeekSliderValue = videoPlayRate;
						_videoSeekSlider.value = videoPlayRate;
					}
                }
            }
        }

        public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
        {
            // None of the cases acts yet; every event only reaches the log line below.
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
