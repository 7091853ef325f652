// Stand-in for Unity's UI (UnityEngine.UI) and pointer events (UnityEngine.EventSystems).
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// onClick is a plain Action here, not Unity's ButtonClickedEvent with AddListener.
    /// </summary>
    public class Button : Behaviour
    {
        /// <summary>What a click calls.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
