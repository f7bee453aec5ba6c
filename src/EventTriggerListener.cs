/*
 * Keeps one listener per GameObject, created on the first Get. The listener holds a single click
 * callback, the Button it is hooked to (if any) and two drag callbacks. Each bind replaces the
 * stored callback instead of adding to it. The stored Button decides the click path: while it is
 * set, only the Button's onClick calls the callback, and once it is cleared OnPointerClick does.
 * Toggle binding bypasses the listener and adds directly to the Toggle's onValueChanged.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void ToggleDelegate(GameObject go, bool isOn);

    /// <summary>
    /// Input binding component added to a UI object. A click bound on an object with a Button goes
    /// through the Button's onClick (so it respects interactable); without a Button, or with
    /// BindClickedNoButton, the pointer click calls it. Either way a tap calls it once.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// The one click callback for this object; every BindClicked or BindClickedNoButton
        /// overwrites it.
        /// </summary>
        private VoidDelegate onClick;
        private Button button;
        private Action<GameObject, PointerEventData> onBeginDrag;
        private Action<GameObject, PointerEventData> onEndDrag;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null) listener = go.AddComponent<EventTriggerListener>();
            return listener;
        }

        public static Button BindClicked(GameObject go, VoidDelegate callback)
        {
            EventTriggerListener listener = Get(go);
            listener.onClick = callback;
            Button btn = go.GetComponent<Button>();
            // Comparing against the stored Button keeps repeated BindClicked calls from hooking
            // the same Button twice; the new callback is reached through the existing hook.
            if (btn != null && listener.button != btn)
            {
                listener.button = btn;
                btn.onClick.AddListener(listener.OnButtonClicked);
            }
            // Null when the object has no Button; the click then goes through OnPointerClick.
            return btn;
        }

        public static void BindClickedNoButton(GameObject go, VoidDelegate callback)
        {
            EventTriggerListener listener = Get(go);
            if (listener.button != null)
            {
                // Unhooking the Button and clearing the reference hands clicks to OnPointerClick.
                listener.button.onClick.RemoveListener(listener.OnButtonClicked);
                listener.button = null;
            }
            listener.onClick = callback;
        }

        public static void BindToggle(GameObject go, ToggleGroup group, ToggleDelegate callback)
        {
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle == null) return;
            if (group != null) toggle.group = group;
            // Each call adds one more listener to the Toggle, and none are removed here. Without a
            // Toggle the call does nothing.
            toggle.onValueChanged.AddListener(isOn =>
            {
                if (callback != null) callback(go, isOn);
            });
        }

        public static void BindOnBeginDrag(GameObject go, Action<GameObject, PointerEventData> callback)
        {
            // Assignment replaces any earlier begin-drag callback; passing null clears it.
            Get(go).onBeginDrag = callback;
        }

        public static void BindOnEndDrag(GameObject go, Action<GameObject, PointerEventData> callback)
        {
            Get(go).onEndDrag = callback;
        }

        private void OnButtonClicked()
        {
            if (onClick != null) onClick(gameObject);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The button check keeps a tap on a hooked Button from calling the callback a second
            // time.
            if (button == null && onClick != null) onClick(gameObject);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (onBeginDrag != null) onBeginDrag(gameObject, eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (onEndDrag != null) onEndDrag(gameObject, eventData);
        }
    }
}
