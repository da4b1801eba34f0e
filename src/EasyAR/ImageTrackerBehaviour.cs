/*
 * Concrete image tracker component; EasyARTools finds it for binding and tracking.
 */
namespace EasyAR
{
    public class ImageTrackerBehaviour : ImageTrackerBaseBehaviour
    {
    }
}
