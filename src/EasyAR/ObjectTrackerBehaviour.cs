/*
 * Concrete object tracker component with no members beyond ObjectTrackerBaseBehaviour.
 */
namespace EasyAR
{
    public class ObjectTrackerBehaviour : ObjectTrackerBaseBehaviour
    {
    }
}
