// Stand-in for UnityEngine.UI controls and layout: Selectable, Button, Toggle, Slider, ScrollRect, InputField, Dropdown,
// layout groups and fitters (plain holders), CanvasScaler. Clicks arrive through PlayerLoop.Tap.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }

        // Interactable unless switched off here or by a CanvasGroup above (up to one that ignores parent groups).
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is CanvasGroup g && g.enabled)
                    {
                        if (!g.interactable) return false;
                        if (g.ignoreParentGroups) return true;
                    }
            return true;
        }
        /// <summary>
        /// Empty in this stub; Unity's Selectable selects itself on a left press when interactable
        /// with navigation on, and changes its visual state.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The pointer button is not checked here, so any button clicks; Unity's Button reacts
            // only to the left button.
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
        public virtual void OnSubmit(BaseEventData eventData) => OnPointerClick(null);
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }
        ToggleGroup grp;
        bool on;
        public ToggleGroup group
        {
            get => grp;
            set { grp?.toggles.Remove(this); grp = value; if (value != null) { value.toggles.Add(this); if (on) value.NotifyToggleOn(this); } }
        }
        public bool isOn { get => on; set => Set(value, true); }
        /// <summary>
        /// This stub has no OnDisable, so a disabled toggle stays in its group's list; Unity's
        /// toggle leaves the group when disabled and rejoins when enabled.
        /// </summary>
        protected override void OnEnable() => grp?.RegisterToggle(this);
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        void Set(bool value, bool notify)
        {
            if (on == value) return;
            // Switching off the group's only lit toggle is refused here by returning early; Unity
            // sets the value, then turns it back on and notifies the group.
            if (!value && grp != null && !grp.allowSwitchOff && !grp.AnyOtherOn(this) && IsActive()) return;
            on = value;
            // Other toggles in the group are switched off with their callbacks even from
            // SetIsOnWithoutNotify; Unity passes the no-notify choice on to them.
            if (on) grp?.NotifyToggleOn(this);
            // Unity fades the checkmark's alpha instead of switching its enabled flag.
            if (graphic != null) graphic.enabled = on;
            if (notify) onValueChanged.Invoke(on);
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        internal bool AnyOtherOn(Toggle t) => toggles.Exists(x => x != t && x.isOn);
        internal void NotifyToggleOn(Toggle t) { foreach (Toggle x in toggles.ToArray()) if (x != t) x.isOn = false; }
        public bool AnyTogglesOn() => toggles.Exists(x => x.isOn);
        public IEnumerable<Toggle> ActiveToggles() => toggles.FindAll(x => x.isOn);
        public void SetAllTogglesOff(bool sendCallback = true) { bool s = allowSwitchOff; allowSwitchOff = true; foreach (Toggle x in toggles.ToArray()) if (sendCallback) x.isOn = false; else x.SetIsOnWithoutNotify(false); allowSwitchOff = s; }
        public void RegisterToggle(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        public void UnregisterToggle(Toggle t) => toggles.Remove(t);
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float v, min, max = 1f;
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public bool wholeNumbers { get; set; }
        public float minValue { get => min; set { min = value; Set(v, true); } }
        public float maxValue { get => max; set { max = value; Set(v, true); } }
        public float value { get => v; set => Set(value, true); }
        public float normalizedValue { get => max == min ? 0f : Mathf.InverseLerp(min, max, v); set => this.value = Mathf.Lerp(min, max, value); }
        public void SetValueWithoutNotify(float input) => Set(input, false);
        void Set(float input, bool notify)
        {
            float n = Mathf.Clamp(input, min, max);
            if (wholeNumbers) n = Mathf.Round(n);
            if (n == v) return;
            // fillRect and handleRect are never moved or resized in this stub; Unity updates them
            // with the value.
            v = n;
            if (notify) onValueChanged.Invoke(n);
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        /// <summary>
        /// A plain property here, so the value is not clamped to 0..1 and onValueChanged never
        /// fires; Unity's Scrollbar clamps both value and size and invokes the event when value
        /// changes.
        /// </summary>
        public float value { get; set; }
        public float size { get; set; } = 0.2f;
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        RectTransform content_;
        // On a placeholder view the content is where Unity's default scroll view puts it: Viewport/Content.
        public RectTransform content { get => content_ ?? (gameObject.lenient ? content_ = (RectTransform)transform.Find("Viewport/Content") : null); set => content_ = value; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public bool inertia { get; set; } = true;
        public float elasticity { get; set; } = 0.1f;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        RectTransform View => viewport != null ? viewport : (RectTransform)transform;
        // Normalized position follows Unity: 0 = content's bottom/left edge at the view's, 1 = top/right.
        float ContentMin(int axis) => View.InverseTransformPoint(content.TransformPoint(content.rect.min))[axis];
        float Hidden(int axis) => content.rect.size[axis] - View.rect.size[axis];
        float Normalized(int axis)
        {
            if (content == null || Hidden(axis) <= 0) return 0f;
            return (View.rect.min[axis] - ContentMin(axis)) / Hidden(axis);
        }
        void SetNormalized(int axis, float value)
        {
            if (content == null) return;
            float delta = View.rect.min[axis] - value * Hidden(axis) - ContentMin(axis);
            if (Mathf.Abs(delta) < 0.0001f) return;
            Vector2 p = content.anchoredPosition;
            p[axis] += delta;
            content.anchoredPosition = p;
            velocity = Vector2.zero;
            onValueChanged.Invoke(normalizedPosition);
        }
        public float horizontalNormalizedPosition { get => Normalized(0); set => SetNormalized(0, value); }
        public float verticalNormalizedPosition { get => Normalized(1); set => SetNormalized(1, value); }
        public Vector2 normalizedPosition { get => new Vector2(Normalized(0), Normalized(1)); set { SetNormalized(0, value.x); SetNormalized(1, value.y); } }
        public void StopMovement() => velocity = Vector2.zero;
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// The drag handlers are empty here, so dragging never moves the content; Unity's
        /// ScrollRect drags the content and keeps its scrollbars in step.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public LineType lineType { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused { get; private set; }
        string content = "";
        public string text
        {
            get => content;
            set
            {
                string v = value ?? "";
                // Only characterLimit is applied here; Unity's setter also filters by contentType
                // and strips line breaks on a single-line field.
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == content) return;
                content = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// characterLimit is not applied on this path in the stub, unlike Unity, where the
        /// no-notify setter truncates as the text setter does.
        /// </summary>
        public void SetTextWithoutNotify(string input) { content = input ?? ""; if (textComponent != null) textComponent.text = content; }
        /// <summary>
        /// Focus is immediate here; Unity's InputField becomes focused on its next update.
        /// </summary>
        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() { if (isFocused) { isFocused = false; onEndEdit.Invoke(content); } }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public string text { get; set; }
            public Sprite image { get; set; }
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }
        public RectTransform template { get; set; }
        int v;
        public int value { get => v; set => Set(value, true); }
        public void SetValueWithoutNotify(int input) => Set(input, false);
        void Set(int input, bool notify)
        {
            input = options.Count == 0 ? 0 : Mathf.Clamp(input, 0, options.Count - 1);
            if (input == v && (captionText == null || captionText.text == Caption)) return;
            v = input;
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(v);
        }
        string Caption => v < options.Count ? options[v].text : "";
        public void RefreshShownValue() { if (captionText != null) captionText.text = Caption; }
        public void AddOptions(List<string> list) { foreach (string s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
        public void AddOptions(List<Sprite> list) { foreach (Sprite s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); v = 0; RefreshShownValue(); }
        /// <summary>
        /// Both do nothing in this stub; Unity's Show builds and opens an option list from
        /// template, and Hide closes it.
        /// </summary>
        public virtual void Show() { }
        public virtual void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) Show(); }
    }

    public interface ILayoutElement { }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }

    /// <summary>
    /// None of the layout classes or LayoutRebuilder here sizes or positions anything; in Unity
    /// these settings drive the children's RectTransforms.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutController
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }

    public class ContentSizeFitter : UIBehaviour, ILayoutController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1; public float minHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1; public float preferredHeight { get; set; } = -1;
        public float flexibleWidth { get; set; } = -1; public float flexibleHeight { get; set; } = -1;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
        /// <summary>
        /// Nothing in this stub scales a canvas; in Unity the canvas scale follows uiScaleMode and
        /// the screen size, with scaleFactor used only in ConstantPixelSize mode.
        /// </summary>
        public float scaleFactor { get; set; } = 1f;
    }

    public class GraphicRaycaster : BaseRaycaster { }
}
