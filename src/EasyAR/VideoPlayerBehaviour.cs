/*
 * Concrete video player component with no members beyond VideoPlayerBaseBehaviour.
 */
namespace EasyAR
{
    public class VideoPlayerBehaviour : VideoPlayerBaseBehaviour
    {
    }
}
