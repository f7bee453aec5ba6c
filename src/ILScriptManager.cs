/*
 * Binds a callback to an engine event on a GameObject through one shared instance. It adds an
 * EventTrigger component if the object has none, then appends a new entry per call. Repeated calls
 * with the same event type add separate entries, and each entry calls its own action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace IxroLia
{
    /// <summary>Bridge for scripts that bind engine events: adds an EventTrigger entry on a GameObject.</summary>
    public class ILScriptManager
    {
        private static readonly ILScriptManager instance = new ILScriptManager();

        public static ILScriptManager Instance()
        {
            return instance;
        }

        public void AddEventTrigger(GameObject go, EventTriggerType type, UnityAction<BaseEventData> action)
        {
            EventTrigger trigger = go.GetComponent<EventTrigger>();
            if (trigger == null)
            {
                trigger = go.AddComponent<EventTrigger>();
            }
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = type;
            entry.callback.AddListener(action);
            // The entry is appended; existing entries, including ones of the same type, are kept
            // as they are.
            trigger.triggers.Add(entry);
        }
    }
}
