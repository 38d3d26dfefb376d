/*
 * Keeps the list of unlock zones, finds the costliest one and starts the camera's navigation tour
 * on a single touch. A flag blocks new tours until the tour's callback has hidden every zone's
 * navigation point.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class ZoneManager : Singleton<ZoneManager>
{
    public List<UnlockZone> UnlockZones;

    private const float NAVI_DELAY = 0f;
    private const float NAVI_INTERVAL = 0.75f;
    private bool _isNaviActive;

    private void Update()
    {
        // Runs on every frame with exactly one touch; while a tour runs, NaviCam returns at once.
        if (Input.touchCount == 1)
        {
            NaviCam();
        }
    }

    /// <summary>
    /// The camera tours to the next unlock and back; a touch during the tour starts none.
    /// </summary>
    public void NaviCam()
    {
        if (_isNaviActive) return;
        _isNaviActive = true;
        CameraManager.Instance.TriggerNaviCam(NAVI_DELAY, NAVI_INTERVAL, () => StartCoroutine(DelayNaviDeactivate()));
    }

    public UnlockZone GetMostExpensive()
    {
        // Highest Cost comes first. LINQ's ordering is stable, so ties go to the earliest zone in
        // the list, and an empty list gives null.
        return UnlockZones.OrderByDescending(g => g.Cost).FirstOrDefault();
    }

    private IEnumerator DelayNaviDeactivate()
    {
        yield return new WaitForSeconds(NAVI_DELAY);
        foreach (var uZone in UnlockZones)
        {
            uZone.PointNavi.gameObject.SetActive(false);
        }
        _isNaviActive = false;
    }

    private void MoveZonesToFront()
    {
        if (UnlockZones == null || UnlockZones.Count == 0) return;

        foreach (UnlockZone uZone in UnlockZones)
        {
            RectTransform rt = uZone.GetComponent<RectTransform>();

            Vector3 rtPos = rt.position;
            // Keeps x and y and sets each zone's world z to -200.
            rt.position = new Vector3(rtPos.x, rtPos.y, -200);
        }
    }
}
