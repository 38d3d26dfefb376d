/*
 * Shows or hides the one arrow object it holds when TurnOnArrow or TurnOffArrow is called.
 */
using UnityEngine;

public class ObjectArrowControl : MonoBehaviour
{
    [SerializeField] private GameObject _arrow;

    public void TurnOnArrow()
    {
        _arrow.SetActive(true);
    }

    public void TurnOffArrow()
    {
        _arrow.SetActive(false);
    }
}
