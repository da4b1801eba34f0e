using UnityEngine;

namespace NodeCanvas.Framework
{

    /// <summary>
    /// defines a canvas group which is like a group object but use nodes in its rect for to find recursive nodes
    /// </summary>
    [System.Serializable]
    public class CanvasGroup
    {
        public string name;
        public Rect rect;
        public Color color;
        public CanvasGroup() { }
        public CanvasGroup(Rect rect, string name) {
            this.rect = rect;
            this.name = name;
        }
    }
}
