/*
 * Button that passes a click on only when the press lasted at most one second of unscaled time
 * since pointer down.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Lanlezo.UI
{
    public class FastButton : Button
    {
        float sec = 0f;

        public override void OnPointerDown(PointerEventData eventData)
        {
            sec = Time.realtimeSinceStartup;
            base.OnPointerDown(eventData);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // For example, a press at 5.0 released at 6.2 gives 1.2, so the click is dropped.
            if (Time.realtimeSinceStartup - sec > 1f)
            {
                sec = Time.realtimeSinceStartup + 1f;
                return;
            }
            base.OnPointerClick(eventData);
        }
    }
}
