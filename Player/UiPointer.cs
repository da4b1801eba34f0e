// The Player's part of Unity's input module: sends the pointer's press, moves and release to the event handlers of
// the UI object under it (the event system's raycast), as Unity does: down, up and click to the pressed object,
// begin drag, drag and end drag once the pointer has moved past the drag threshold.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    sealed class UiPointer
    {
        const float DragThreshold = 10f;
        GameObject m_Press, m_Drag;
        Vector2 m_PressPosition, m_Last;
        bool m_Dragging;

        public void Down(Vector2 p)
        {
            GameObject hit = Hit(p);
            m_PressPosition = m_Last = p;
            m_Dragging = false;
            Selectable selectable = hit != null ? hit.GetComponentInParent<Selectable>() : null;
            EventSystem.current.SetSelectedGameObject(selectable != null ? selectable.gameObject : null);
            PointerEventData e = Data(p, Vector2.zero);
            m_Press = Send<IPointerDownHandler>(Handler<IPointerDownHandler>(hit), h => h.OnPointerDown(e)) ?? Handler<IPointerClickHandler>(hit);
            m_Drag = Handler<IDragHandler>(hit);
        }

        public void Move(Vector2 p)
        {
            PointerEventData e = Data(p, p - m_Last);
            m_Last = p;
            if (m_Drag == null) return;
            if (!m_Dragging && (p - m_PressPosition).magnitude >= DragThreshold)
            {
                m_Dragging = true;
                Send<IBeginDragHandler>(m_Drag, h => h.OnBeginDrag(e));
                if (m_Press != null && m_Press != m_Drag) { Send<IPointerUpHandler>(m_Press, h => h.OnPointerUp(e)); m_Press = null; }
            }
            if (m_Dragging) Send<IDragHandler>(m_Drag, h => h.OnDrag(e));
        }

        public void Up(Vector2 p)
        {
            PointerEventData e = Data(p, p - m_Last);
            if (m_Press != null)
            {
                Send<IPointerUpHandler>(m_Press, h => h.OnPointerUp(e));
                if (m_Press == Handler<IPointerClickHandler>(Hit(p))) Send<IPointerClickHandler>(m_Press, h => h.OnPointerClick(e));
            }
            if (m_Dragging) Send<IEndDragHandler>(m_Drag, h => h.OnEndDrag(e));
            m_Press = m_Drag = null;
            m_Dragging = false;
        }

        // A click on one object at a screen point: down, up and click to its own handlers.
        public static void Click(GameObject go, Vector2 p)
        {
            PointerEventData e = Data(p, Vector2.zero);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
        }
        public static bool Handles(GameObject go)
        {
            return Receivers<IPointerDownHandler>(go).Count + Receivers<IPointerUpHandler>(go).Count + Receivers<IPointerClickHandler>(go).Count > 0;
        }

        static PointerEventData Data(Vector2 p, Vector2 delta) { return new PointerEventData(EventSystem.current) { position = p, delta = delta }; }
        static GameObject Hit(Vector2 p)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(Data(p, Vector2.zero), hits);
            return hits.Count > 0 ? hits[0].gameObject : null;
        }
        // The object that handles T for a hit: the hit object or its nearest parent with an active handler.
        static GameObject Handler<T>(GameObject hit)
        {
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent)
                if (Receivers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }
        static List<T> Receivers<T>(GameObject go)
        {
            List<T> list = new List<T>();
            foreach (T h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) list.Add(h);
            return list;
        }
        static GameObject Send<T>(GameObject go, Action<T> call)
        {
            if (go == null) return null;
            foreach (T h in Receivers<T>(go)) call(h);
            return go;
        }
    }
}
