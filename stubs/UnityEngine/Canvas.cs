// Stand-in for UnityEngine.Canvas: marks the root of a UI tree; nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }
}
