/*
 * Concrete object target component with no members beyond ObjectTargetBaseBehaviour.
 */
namespace EasyAR
{
    public class ObjectTargetBehaviour : ObjectTargetBaseBehaviour
    {
    }
}
