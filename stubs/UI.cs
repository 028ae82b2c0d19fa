// Stand-in for the engine's UI, event system and events: the UI components keep what they are
// given and nothing is laid out or drawn; Engine sends them the clicks, submits and selections.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) { call(); }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) { call(arg0); }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Component
    {
        public Color color = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Sliced
        }

        public Sprite sprite;
        public Type type;

        private float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Text : Graphic
    {
        public Font font;
        public string text;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool alignByGeometry;
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public struct Navigation
    {
        public enum Mode
        {
            Explicit
        }

        public Mode mode;
        public Selectable selectOnUp;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;
        public Selectable selectOnDown;
    }

    public class Selectable : Component
    {
        public ColorBlock colors;
        public Navigation navigation;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    // value stays within minValue..maxValue; onValueChanged runs when it changes
    public class Slider : Selectable
    {
        public enum Direction
        {
            BottomToTop
        }

        public RectTransform fillRect;
        public Direction direction;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        private float min, max = 1, current;

        public float minValue
        {
            get => min;
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get => max;
            set { max = value; this.value = current; }
        }

        public float value
        {
            get => current;
            set
            {
                float next = value < min ? min : value > max ? max : value;
                if (next == current) { return; }
                current = next;
                onValueChanged.Invoke(next);
            }
        }
    }

    public class LayoutElement : Component
    {
        public float minHeight;
        public float minWidth;
    }

    public class Shadow : Component
    {
        public Vector2 effectDistance;
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
    }

    public class ContentSizeFitter : Component
    {
        public enum FitMode
        {
            PreferredSize
        }

        public FitMode verticalFit;
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        Select,
        PointerClick,
        Submit
    }

    public class EventTrigger : Component
    {
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent<BaseEventData> callback = new UnityEvent<BaseEventData>();
        }

        public List<Entry> triggers = new List<Entry>();
    }

    // the current one is the EventSystem of the loaded scene
    public class EventSystem : Component
    {
        private GameObject selected;

        public static EventSystem current => FindObjectOfType<EventSystem>();

        public GameObject currentSelectedGameObject => selected;

        /// <summary>
        /// Only the newly selected object gets a Select event here. Unity's EventSystem also sends
        /// a Deselect event to the object that was selected before, and this stub never raises one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (this.selected == selected) { return; }
            this.selected = selected;
            if (selected) { Engine.Raise(selected, EventTriggerType.Select); }
        }
    }
}
