/*
 * Lets a type receive Unity UI button and toggle events, along with the control that fired.
 */
using UnityEngine.UI;

namespace Lanlezo.UIv2
{
    public interface IClickEventable
    {
        void OnButtonEvent(Button button);
        void OnToggleEvent(Toggle toggle);
    }
}
