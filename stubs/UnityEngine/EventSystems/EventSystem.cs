// Stand-in for UnityEngine.EventSystems: the event system (the scene's, or one made when first asked for), its
// raycast of the UI under a screen point, the selected object, pointer event data and the handler interfaces. The
// host sends the pointer events to the handlers (the Player's touch, drag and click commands).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        // Screen-space UI: no camera takes part.
        public Camera pressEventCamera { get { return null; } }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        public static EventSystem current
        {
            get
            {
                if (!s_Current) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        void OnEnable() { s_Current = this; }

        // The graphics under a screen point that take raycasts, on active UI trees, the topmost first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<RaycastResult> hits = new List<RaycastResult>();
            foreach (Object o in Engine.SceneObjects(typeof(Graphic)))
            {
                Graphic g = (Graphic)o;
                if (!g.enabled || !g.raycastTarget || g.rectTransform == null || g.GetComponentInParent<Canvas>() == null) continue;
                if (RectTransformUtility.ScreenRect(g.rectTransform).Contains(eventData.position))
                    hits.Add(new RaycastResult { gameObject = g.gameObject });
            }
            hits.Reverse();
            raycastResults.AddRange(hits);
        }
    }
}
