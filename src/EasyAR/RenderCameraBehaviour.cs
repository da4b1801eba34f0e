/*
 * Concrete render camera component with no members beyond RenderCameraBaseBehaviour.
 */
namespace EasyAR
{
    public class RenderCameraBehaviour : RenderCameraBaseBehaviour
    {
    }
}
