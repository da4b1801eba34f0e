// Stand-ins for the UI's layout and scaling components (UnityEngine.UI): they keep their settings; no layout pass runs.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : UnityEngine.EventSystems.UIBehaviour { }

    public class CanvasScaler : UnityEngine.EventSystems.UIBehaviour
    {
        [SerializeField] Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField] float m_MatchWidthOrHeight;
        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
        public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
    }
}
