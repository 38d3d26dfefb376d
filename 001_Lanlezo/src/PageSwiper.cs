/*
 * Shows one page of a list at a time and moves between pages by next/previous buttons or a
 * horizontal swipe. Enabling the object goes back to the first page. OnNextPage and OnPrevPage
 * hide the current page, step currentPage, refresh the buttons and show the new page. OnEndDrag
 * measures the swipe as a fraction of screen width and calls the same two methods.
 * DisableChangePageButtons hides every page and both buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PageSwiper : MonoBehaviour, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private List<GameObject> pageList;
    [SerializeField]
    private GameObject buttonNextPage;
    [SerializeField]
    private GameObject buttonPrevPage;
    private Vector3 panelLocation;
    /// <summary>
    /// This is the fraction of screen width a swipe must cover to turn the page. With 0.2 on a
    /// 1000-pixel-wide screen, the swipe must cover 200 pixels.
    /// </summary>
    public float percentThreshold = 0.2f;
    public float easing = 0.5f;
    private int currentPage;

    private void Start()
    {
        currentPage = 0;
    }

    private void OnEnable()
    {
        currentPage = 0;
        for (int i = 0; i < pageList.Count; i++)
        {
            if (i == 0)
                pageList[i].SetActive(true);
            else
                pageList[i].SetActive(false);
        }
        ToggleChangePageButtons();
    }

    public void ToggleChangePageButtons()
    {
        if (currentPage == 0)
            buttonPrevPage.SetActive(false);
        else
            buttonPrevPage.SetActive(true);
        // With a single page, Count - 1 is 0, so both buttons end up hidden.
        if (currentPage >= pageList.Count - 1)
            buttonNextPage.SetActive(false);
        else
            buttonNextPage.SetActive(true);
    }

    public void DisableChangePageButtons()
    {
        for (int i = 0; i < pageList.Count; i++)
        {
            pageList[i].SetActive(false);
        }
        buttonPrevPage.SetActive(false);
        buttonNextPage.SetActive(false);
    }
    
    public void OnDrag(PointerEventData data)
    {
        float difference = data.pressPosition.x - data.position.x;
        float percentage = (difference / Screen.width) * 100;
    }

    public void OnEndDrag(PointerEventData data)
    {
        // The value is positive when the finger moved left. Dragging from x 800 to x 500 on a
        // 1000-wide screen gives 0.3, which passes 0.2, so the next page opens; the reverse drag
        // gives -0.3 and opens the previous page.
        float percentage = (data.pressPosition.x - data.position.x) / Screen.width;
        if (percentage >= percentThreshold)
        {
            OnNextPage();
        }
        else if (percentage <= -percentThreshold)
        {
            OnPrevPage();
        }
    }

    public void OnNextPage()
    {
        if (currentPage < pageList.Count - 1)
        {
            pageList[currentPage].SetActive(false);
            currentPage += 1;
            ToggleChangePageButtons();
            pageList[currentPage].SetActive(true);
        }
    }

    public void OnPrevPage()
    {
        if (currentPage > 0)
        {
            pageList[currentPage].SetActive(false);
            currentPage -= 1;
            ToggleChangePageButtons();
            pageList[currentPage].SetActive(true);
        }
    }

    private IEnumerator SmoothMove(Vector3 startpos, Vector3 endpos, float seconds)
    {
        float t = 0f;
        while (t <= 1.0)
        {
            t += Time.deltaTime / seconds;
            transform.position = Vector3.Lerp(startpos, endpos, Mathf.SmoothStep(0f, 1f, t));
            yield return null;
        }
    }
}
