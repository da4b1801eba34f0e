/*
 * Concrete image target component; adds nothing to ImageTargetBaseBehaviour and can be created by
 * EasyARTools.CreateTarget.
 */
namespace EasyAR
{
    public class ImageTargetBehaviour : ImageTargetBaseBehaviour
    {
    }
}
