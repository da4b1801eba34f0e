// Stand-ins for the UI's drawn parts (UnityEngine.UI): they keep their values (text, color, sprite) and draw nothing.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = string.Empty;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public int fontSize { get; set; } = 14;
        // No font here: a line is fontSize high, and a character fontSize wide (half that for ASCII), wrapped at the width.
        public float preferredHeight
        {
            get
            {
                if (m_Text.Length == 0) return 0f;
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int lines = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    float w = 0f;
                    foreach (char ch in line) w += ch < 128 ? fontSize * 0.5f : fontSize;
                    lines += width > 0f ? Math.Max(1, (int)Math.Ceiling(w / width)) : 1;
                }
                return lines * fontSize;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        /// <summary>
        /// This stub uses the sprite's pixel height as it is, while Unity's Image divides it by the
        /// image's pixels per unit.
        /// </summary>
        public float preferredHeight { get { return m_Sprite != null ? m_Sprite.rect.height : 0f; } }
        public void SetNativeSize() { if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height); }
    }
}
