// Stand-in for the engine's UI and event system, not the engine itself: only what src/ and the host
// call. A UI object's RectTransform holds its place on the screen in pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    /// <summary>Marks a button; the host calls what the button would.</summary>
    public class Button : Component { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();

        /// <summary>Adds every active UI object whose rectangle holds the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (RectTransform rect in Engine.Live<RectTransform>())
            {
                Vector3 p = rect.position;
                if (Math.Abs(eventData.position.x - p.x) * 2 <= rect.sizeDelta.x && Math.Abs(eventData.position.y - p.y) * 2 <= rect.sizeDelta.y)
                {
                    raycastResults.Add(new RaycastResult { gameObject = rect.gameObject });
                }
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
