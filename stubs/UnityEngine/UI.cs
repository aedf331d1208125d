// Stand-in for the engine's UI pieces (UnityEngine.UI, RectTransform, UnityEngine.Events): plain state
// that the game's scripts set and the host reads; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>The scene's wiring: the host adds listeners, the game invokes them.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>What the scene wired to the button; the host runs it when the player presses it.</summary>
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        public bool interactable = true;
        /// <summary>What the scene wired to the toggle; the host runs it when the player flips it.</summary>
        public UnityEvent onValueChanged = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public class ScrollRect : Behaviour
    {
        public void StopMovement() { }
    }
}
