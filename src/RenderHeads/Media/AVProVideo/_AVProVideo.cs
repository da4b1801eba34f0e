/*
 * Playback interfaces and enums: players update and render, and producers expose a texture, its
 * frame count and whether it needs a vertical flip.
 */
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaPlayer
    {
        void Update();
        void Render();
    }

    public interface IMediaProducer
    {
        UnityEngine.Texture GetTexture();
        int GetTextureFrameCount();
        bool RequiresVerticalFlip();
    }

	public enum StereoPacking
	{
		None = 0,
		TopBottom = 1,
		LeftRight = 2,
	}

    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100
    };

    public enum Platform
    {
        Windows = 0,
        MacOSX,
        iOS,
        tvOS,
        Android,
        WindowsPhone,
        WindowsUWP,

        /// <summary>
        /// Count is 7, the number of platforms listed before it; Unknown = 100 stays outside that
        /// range.
        /// </summary>
        Count,
        Unknown = 100
    }
}
