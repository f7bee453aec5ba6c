/*
 * Shrinks the object by pressedScale on pointer down and restores the scale it had at press time
 * on release or when the component is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxroLia
{
    /// <summary>Press feedback: the button shrinks while pressed and returns on release, while enabled.</summary>
    public class UIButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public float pressedScale = 0.9f;
        private Vector3 normalScale;
        private bool pressed;

        public void OnPointerDown(PointerEventData eventData)
        {
            // The pressed guard stops a second press from saving the already shrunk scale as the
            // normal one.
            if (!enabled || pressed) return;
            pressed = true;
            normalScale = transform.localScale;
            transform.localScale = normalScale * pressedScale;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Release();
        }

        /// <summary>
        /// Releasing here keeps a button that is disabled while pressed from staying shrunk.
        /// </summary>
        void OnDisable()
        {
            Release();
        }

        private void Release()
        {
            if (!pressed) return;
            pressed = false;
            transform.localScale = normalScale;
        }
    }
}
