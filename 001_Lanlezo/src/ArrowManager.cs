/*
 * Spawns marker arrows seven units above a target: one tracked current arrow from a single
 * template, plus untracked optional arrows drawn in order from a list, which the caller must later
 * pass back for destruction.
 */
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.UI.GridLayoutGroup;

public class ArrowManager : Singleton<ArrowManager>
{
    [SerializeField] private ArrowObject _currentArrow;
    [SerializeField] private ArrowObject _importantArrow;
    [SerializeField] private List<ArrowObject> _optionalArrows;

    public ArrowObject CurrentArrow { get => _currentArrow; }

    public void CreateImportantArrow(Transform obj)
    {
        // Only one current arrow exists at a time, so an existing one is switched off on its
        // object and destroyed first.
        if (_currentArrow) RemoveCurrentArrow();
        _currentArrow = Instantiate(_importantArrow);
        _currentArrow.transform.position = obj.position + new Vector3(0, 7, 0);
    }

    public GameObject CreateOptionalArrow(Transform obj)
    {
        ArrowObject arrow = Instantiate(_optionalArrows[0]);
        arrow.transform.position = obj.position + new Vector3(0, 7, 0);
        // Each call uses up the first template, so calls take the list in order; once it is empty,
        // index 0 throws.
        _optionalArrows.Remove(_optionalArrows[0]);

        return arrow.gameObject;
    }

    public void RemoveOptionalArrow(GameObject arrow)
    {
        Destroy(arrow);
    }

    public void RemoveCurrentArrow()
    {
        TurnOffArrowOnObject();
        Destroy(_currentArrow.gameObject);
    }

    public void TurnOnArrowOnObject()
    {
        _currentArrow.GetComponent<ObjectArrowControl>().TurnOnArrow();
    }

    public void TurnOffArrowOnObject()
    {
        _currentArrow.GetComponent<ObjectArrowControl>().TurnOffArrow();
    }
}
