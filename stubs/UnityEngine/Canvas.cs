// Stand-in for UnityEngine.Canvas: marks the root of a UI tree, which covers the screen; nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] Camera m_WorldCamera;
        public Camera worldCamera { get { return m_WorldCamera; } set { m_WorldCamera = value; } }
    }
}
