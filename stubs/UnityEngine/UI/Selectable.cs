// Stand-in for UnityEngine.UI's Selectable, Button and Toggle: their state and the click a person's tap gives.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>Stand-in API, not Unity's: a person's tap, sent as the EventSystem sends it (press, then click).
        /// An inactive or disabled button gets neither, and a click on a non-interactable one does nothing.</summary>
        public void Click()
        {
            if (!isActiveAndEnabled) return;
            var eventData = new PointerEventData();
            OnPointerDown(eventData);
            OnPointerClick(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
    }
}
