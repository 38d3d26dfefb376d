using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.UIv2
{
    /// <summary>
    /// A view: each button under it reports its clicks to OnButtonEvent with the button that fired.
    /// </summary>
    public class UIBase : MonoBehaviour, IClickEventable
    {
        protected virtual void Awake()
        {
            foreach (Button button in GetComponentsInChildren<Button>(true))
                button.onClick.AddListener(() => OnButtonEvent(button));
        }

        public virtual void OnButtonEvent(Button button)
        {
        }

        public virtual void OnToggleEvent(Toggle toggle)
        {
        }
    }
}
