/*
 * Turns a click on this UI button into a step through the scene's effect controller, moving to the
 * previous or next effect according to the ButtonType set on the component. Start and the pointer
 * enter and exit handlers are empty, so hovering has no effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using EpicToonFX;

namespace ETFXPEL
{
    public class PEButtonScript 
        : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Button myButton;

        public ButtonTypes ButtonType;

        void Start()
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }
        public void OnPointerExit(PointerEventData eventData)
        {
        }
        public void OnButtonClicked()
        {
            // The controller is looked up again with FindObjectOfType on every click rather than
            // cached.
            switch (ButtonType)
            {
                case ButtonTypes.Previous:
                    FindObjectOfType<ETFXEffectController>().PreviousEffect();
                    break;

                case ButtonTypes.Next:
                    FindObjectOfType<ETFXEffectController>().NextEffect();
                    break;

                // Any other ButtonTypes value does nothing.
                default:
                    break;
            }
        }
    }
}
