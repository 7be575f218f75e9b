// A stand-in for the Unity engine: events, the UI button and text, and the event trigger that the
// scripts use. The host stands in for the event system by calling onClick and the pointer methods.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// A list of listeners that Invoke calls in turn.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit
    }

    /// <summary>
    /// Runs the callbacks of its entries whose eventID matches the pointer event.
    /// </summary>
    public class EventTrigger : Component
    {
        public List<Entry> triggers = new List<Entry>();

        public class Entry
        {
            public EventTriggerType eventID;
            public Events.UnityEvent<BaseEventData> callback = new Events.UnityEvent<BaseEventData>();
        }

        public void OnPointerEnter(BaseEventData eventData) => Run(EventTriggerType.PointerEnter, eventData);

        public void OnPointerExit(BaseEventData eventData) => Run(EventTriggerType.PointerExit, eventData);

        private void Run(EventTriggerType eventID, BaseEventData eventData)
        {
            foreach (Entry entry in triggers)
            {
                if (entry.eventID == eventID) entry.callback.Invoke(eventData);
            }
        }
    }
}
