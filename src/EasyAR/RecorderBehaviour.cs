/*
 * Concrete recorder component with no members beyond RecorderBaseBehaviour.
 */
namespace EasyAR
{
    public class RecorderBehaviour : RecorderBaseBehaviour
    {
    }
}
