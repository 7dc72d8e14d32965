/*
 * Stands in for Unity's UI (Text, Image, RawImage, Button, Slider, LayoutElement), its event types
 * and the EventSystem. Nothing is drawn: the components hold their values, and a click is the host
 * invoking a Button's onClick. The empty Audio and Serialization namespaces satisfy the scripts'
 * using directives.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class LayoutElement : Behaviour
    {
        public float minWidth, minHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        /// <summary>Set by the host while the pointer is on the UI.</summary>
        public static bool pointerOverUI;

        public static EventSystem current => Engine.Scene().SelectMany(g => g.components.OfType<EventSystem>()).FirstOrDefault(e => e.gameObject.activeInHierarchy);

        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace UnityEngine.Audio
{
}

namespace UnityEngine.Serialization
{
}
