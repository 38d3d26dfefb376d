using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class PageSwiper : MonoBehaviour, IDragHandler, IEndDragHandler
{
    IEnumerator Start()
    {
        // The how-to image appears only after delayTime seconds; then LocalMoving begins.
        yield return new WaitForSeconds(delayTime);
        howToIMG.gameObject.SetActive(true);
        StartCoroutine(LocalMoving());
    }
}
