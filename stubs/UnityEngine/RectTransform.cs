// Stand-in for UnityEngine.RectTransform: anchors, size and anchored position kept as values, with no layout pass;
// a root canvas covers the screen.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return m_AnchorMin; } set { Vector2 a = anchoredPosition; m_AnchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { Vector2 a = anchoredPosition; m_AnchorMax = value; anchoredPosition = a; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        // The parent's rectangle, or the screen for a root canvas.
        Rect ParentRect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p != null ? p.rect : new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
            }
        }
        Vector2 AnchorReference
        {
            get
            {
                if (!(parent is RectTransform)) return Vector2.zero;
                Rect pr = ParentRect;
                Vector2 a = new Vector2(Mathf.Lerp(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.Lerp(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
                return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
            }
        }
        public Vector2 anchoredPosition
        {
            get { Vector2 r = AnchorReference; return new Vector2(localPosition.x - r.x, localPosition.y - r.y); }
            set { Vector2 r = AnchorReference; localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }
        public Rect rect
        {
            get
            {
                // A root object with a Canvas always spans the fixed screen size in pixels, and no
                // CanvasScaler ever changes that size, unlike Unity, where a Scale With Screen
                // Size scaler makes the canvas rect follow its reference resolution.
                if (!(parent is RectTransform) && GetComponent<Canvas>() != null)
                    return new Rect(-m_Pivot.x * Screen.width, -m_Pivot.y * Screen.height, Screen.width, Screen.height);
                Rect pr = ParentRect;
                float w = m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * pr.width;
                float h = m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * pr.height;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool end = edge == Edge.Top || edge == Edge.Right;
            float a = end ? 1f : 0f;
            Vector2 ap = anchoredPosition;
            if (edge == Edge.Top || edge == Edge.Bottom)
            {
                m_AnchorMin.y = a; m_AnchorMax.y = a; m_SizeDelta.y = size;
                ap.y = end ? -inset - size * (1 - m_Pivot.y) : inset + size * m_Pivot.y;
            }
            else
            {
                m_AnchorMin.x = a; m_AnchorMax.x = a; m_SizeDelta.x = size;
                ap.x = end ? -inset - size * (1 - m_Pivot.x) : inset + size * m_Pivot.x;
            }
            anchoredPosition = ap;
        }
    }
}
