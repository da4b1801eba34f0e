// Stand-in for UnityEngine.RectTransformUtility: between screen points and a RectTransform's own space. Every UI tree
// lies on the screen: its top RectTransform (the root canvas) covers the 720x1280 screen.
using System;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            RectTransform root = Root(rect);
            Vector2 onRoot = screenPoint + root.rect.position;
            Vector3 local = rect.InverseTransformPoint(root.TransformPoint(new Vector3(onRoot.x, onRoot.y, 0f)));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        // Where a RectTransform lies on the screen (the box around its corners), for hit tests and the host.
        public static Rect ScreenRect(RectTransform rect)
        {
            RectTransform root = Root(rect);
            Rect r = rect.rect, rr = root.rect;
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? r.xMin : r.xMax, (i & 2) == 0 ? r.yMin : r.yMax, 0f);
                Vector3 p = root.InverseTransformPoint(rect.TransformPoint(corner));
                x0 = Math.Min(x0, p.x - rr.x); x1 = Math.Max(x1, p.x - rr.x);
                y0 = Math.Min(y0, p.y - rr.y); y1 = Math.Max(y1, p.y - rr.y);
            }
            return new Rect(x0, y0, x1 - x0, y1 - y0);
        }

        static RectTransform Root(RectTransform rect)
        {
            RectTransform root = rect;
            while (root.parent is RectTransform p) root = p;
            return root;
        }
    }
}
