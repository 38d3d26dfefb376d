/*
 * Each time it is enabled, it waits to the end of the frame, then shows the next unlock only while
 * the saved "OFFICE_1" flag is unset. It then records "twoUnlock4" as a fired camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OfficeFirstUnlock : MonoBehaviour
{
    [SerializeField] private GameObject _upgradePanel;
    [SerializeField] private GameObject _nextUnlock;


    private void OnEnable()
    {
        StartCoroutine(ResumeCamDirect());

    }

    IEnumerator ResumeCamDirect()
    {
        yield return  new WaitForEndOfFrame();
        _nextUnlock.SetActive(!PrefsFactory.SecurePrefs.GetBool("OFFICE_1"));
        // When the next unlock stays hidden, its camera direct loses its Observator component and
        // resumes the game.
        if (_nextUnlock.activeInHierarchy == false && _nextUnlock.TryGetComponent(out UnlockCameraDirect camDirectObj))
        {
            Destroy(camDirectObj.GetComponent<Observator>());
            camDirectObj.ResumeGame();
        }
        TriggerUnlockController.FiredCamsIds.Add("twoUnlock4");
    }
}
