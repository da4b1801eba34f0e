/*
 * Concrete reality plane component with no members beyond RealityPlaneBaseBehaviour.
 */
namespace EasyAR
{
    public class RealityPlaneBehaviour : RealityPlaneBaseBehaviour
    {
    }
}
