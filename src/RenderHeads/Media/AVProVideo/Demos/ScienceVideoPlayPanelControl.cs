/*
 * Plays one of three science clips through an AVPro MediaPlayer. Start fills the clip paths, syncs
 * the volume slider and auto-start toggle with the player, then opens the clip chosen by
 * _VideoIndex. UI callbacks forward play, pause, rewind, mute, volume and seek to the player.
 * Update keeps the seek slider on the playback position, and the back button restores the scan
 * panel and destroys this one.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

namespace RenderHeads.Media.AVProVideo.Demos
{
	public class ScienceVideoPlayPanelControl : MonoBehaviour
	{
		//视频播放的控制状态
		private bool videoControlState;
		public MediaPlayer _mediaPlayer;
		public Slider _videoSeekSlider;
		/// <summary>
		/// Last value Update wrote into the seek slider. OnVideoSeekSlider compares against it so
		/// that the slider's own progress updates are not sent back to the player as seeks.
		/// </summary>
		private float _setVideoSeekSliderValue;
		/// <summary>
		/// Records whether playback was running when a scrub began, so OnVideoSliderUp resumes only
		/// in that case.
		/// </summary>
		private bool _wasPlayingOnScrub;
		public Slider _audioVolumeSlider;
		private float _setAudioVolumeSliderValue;
		public Toggle _AutoStartToggle;
		public Toggle _MuteToggle;
		
		/// <summary>
		/// Index 0 to 2 into _videoFiles. ScienceScanPanelControl sets it through setVideoIndex
		/// right after activating the panel, which is before this panel's Start opens the file.
		/// </summary>
		private int _VideoIndex;

		private string[] _videoFiles = new string[3];
		
		public void OnOpenVideoFile()
		{
			_mediaPlayer.m_VideoPath = string.Empty;
			_mediaPlayer.m_VideoPath = this._videoFiles[this._VideoIndex];
			
			// An entry that is null or empty closes the player and resets the index to 0 instead
			// of opening anything. Every entry is null until Start fills the array.
			if (string.IsNullOrEmpty(_mediaPlayer.m_VideoPath))
			{
				_mediaPlayer.CloseVideo();
				_VideoIndex = 0;
			}
			else
			{
				_mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, _mediaPlayer.m_VideoPath, _AutoStartToggle.isOn);
			}
		}

		public void setVideoIndex(int index){
			_VideoIndex = index;
		}

		public void didClickVideoPlayPanelBackBtn(){


			GameObject Panel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencescanpanel");

			Panel.SetActive(true);

			GameObject canvas = GameObject.Find("Canvas");

			Panel.transform.SetParent(canvas.transform);

			Vector2 pivot = Vector2.zero;
			pivot = new Vector2(0.5f, 0.5f);

			Panel.GetComponent<RectTransform>().anchorMin = pivot;
			Panel.GetComponent<RectTransform>().anchorMax = pivot;

			Panel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			Panel.GetComponent<RectTransform>().localScale = Vector3.one;
			Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);


			// Destroy is deferred to the end of the frame, so the scan panel is fully set up
			// before this panel goes away.
			Destroy (gameObject);
		}

		// Toggle Callback
		public void OnAutoStartChange()
		{
			// The write is skipped when the toggle already matches, which covers Start setting the
			// toggle from the player.
			if (_mediaPlayer &&
			    _AutoStartToggle &&
			    _AutoStartToggle.enabled &&
			    _mediaPlayer.m_AutoStart != _AutoStartToggle.isOn)
			{
				_mediaPlayer.m_AutoStart = _AutoStartToggle.isOn;
			}
		}
		
		// Toggle Callback
		public void OnMuteChange()
		{
			if (_mediaPlayer)
			{
				_mediaPlayer.Control.MuteAudio(_MuteToggle.isOn);
			}
		}
		
		// Button Callback
		public void OnPlayButton()
		{
			if (_mediaPlayer)
			{
				_mediaPlayer.Control.Play();
			}
		}
		
		// Button Callback
		public void OnPauseButton()
		{
			if (_mediaPlayer)
			{
				_mediaPlayer.Control.Pause();
			}
		}
		
		// Slider Callback
		public void OnVideoSeekSlider()
		{
			if (_mediaPlayer && _videoSeekSlider && _videoSeekSlider.value != _setVideoSeekSliderValue)
			{
				// The slider holds a 0 to 1 fraction of the clip. For example, 0.25 on a 40000 ms
				// clip seeks to 10000 ms.
				_mediaPlayer.Control.Seek(_videoSeekSlider.value * _mediaPlayer.Info.GetDurationMs());
			}
		}
		
		// Input down Callback
		public void OnVideoSliderDown()
		{
			if (_mediaPlayer)
			{
				// Check if we were playing before the scrub started
				_wasPlayingOnScrub = _mediaPlayer.Control.IsPlaying();
				
				// Pause while scrubbing to prevent more decoding hitches
				if (_wasPlayingOnScrub)
				{
					_mediaPlayer.Control.Pause();
				}
				
				OnVideoSeekSlider();
			}
		}
		
		// Input up Callback
		public void OnVideoSliderUp()
		{
			if (_mediaPlayer && _wasPlayingOnScrub)
			{
				// Resume playback if we were playing before the scrub started
				_mediaPlayer.Control.Play();
				_wasPlayingOnScrub = false;
			}
		}
		
		// Slider Callback
		public void OnAudioVolumeSlider()
		{
			if (_mediaPlayer && _audioVolumeSlider && _audioVolumeSlider.value != _setAudioVolumeSliderValue)
			{
				_mediaPlayer.Control.SetVolume(_audioVolumeSlider.value);
			}
		}
		
		// Button Callback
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
					// The player's volume is stored here before it is written to the slider. The
					// callback that this write may trigger then finds equal values and does not
					// call SetVolume.
					_setAudioVolumeSliderValue = volume;
					_audioVolumeSlider.value = volume;
				}
				
				_AutoStartToggle.isOn = _mediaPlayer.m_AutoStart;


				_videoFiles[0] = EasyAR.EasyARTools.GetARDataPath("science-0.mp4", ResourceSource.game);

				_videoFiles[1] = EasyAR.EasyARTools.GetARDataPath("science-1.mp4", ResourceSource.game);

				_videoFiles[2] = EasyAR.EasyARTools.GetARDataPath("science-2.mp4", ResourceSource.game);

				videoControlState = false;
				OnOpenVideoFile();

			}
		}
		
		// Update is called once per frame
		void Update()
		{
			// The duration check avoids dividing by zero before a clip is loaded. At 10000 ms into
			// a 40000 ms clip, the slider is set to 0.25.
			if (_mediaPlayer && _mediaPlayer.Info != null && _mediaPlayer.Info.GetDurationMs() > 0f)
			{
				float time = _mediaPlayer.Control.GetCurrentTimeMs();
				float timeProportion = time / _mediaPlayer.Info.GetDurationMs();
				_setVideoSeekSliderValue = timeProportion;
				_videoSeekSlider.value = timeProportion;
			}
		}
		
		
		public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
		{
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

			// Every event type, the listed ones included, ends here and is only logged.
			Debug.Log("Event: " + et.ToString());
		}
	}
}
