/*
 * Lets the player tap a building on the map to open its level info, then zoom back out with the
 * exit button. Each frame, Update routes either editor mouse input or single-touch input. A press
 * released within half a second counts as a tap and casts a ray from the map camera. A hit fills
 * DisplayLevelInfo, locks input and runs ZoomIn. The exit button, or CloseLevelInfo, runs ZoomOut,
 * which restores the saved camera size and unlocks input.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapControl : Singleton<MapControl>
{
    private Vector2 touchStartPos, touchEndPos;
    private bool isTouching;

    private bool _isBuildingHit;
    private RaycastHit _buildingHit;

    [SerializeField] private Camera _mapCamera;
    [SerializeField] private Button _exitButton;
    [SerializeField] private DisplayLevelInfo _levelInfo;
    [SerializeField] private MapHospital[] _hospitals;

    public Camera MapCamera => _mapCamera;

    /// <summary>
    /// Cleared when a building opens or the exit button is pressed. Both input handlers do nothing
    /// while it is false.
    /// </summary>
    private bool _enableControl = true;

    private float _tapTimer;
    private const float TAP_THRESHOLD = 0.5f;
    private bool _tapTimerActive, _isTapping;

    /// <summary>
    /// Camera size saved in OpenLevelInfo just before ZoomIn forces it to 7, so ZoomOut can put the
    /// view back as it was.
    /// </summary>
    private float _zoomOutSize;
    private float _zoomInSize;

    private void Start()
    {
        _exitButton.onClick.AddListener(() =>
        {
            // Locks input at once, so a tap during the 0.15 s zoom-out opens nothing.
            _enableControl = false;

            StartCoroutine(ZoomOut());
        });
    }

    private void Update()
    {
        if (Application.isEditor)
            HandleEditorInput();
        else
            HandleMobileInput();
    }

    private void HandleEditorInput()
    {
        if (!_enableControl) return;

        if (Input.GetMouseButtonDown(0))
        {
            touchStartPos = Input.mousePosition;
            isTouching = true;

            // A press is a tap until it lasts TAP_THRESHOLD.
            _tapTimer = 0f;
            _tapTimerActive = true;
            _isTapping = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            _tapTimerActive = false;

            // The release opens a building only if the timer had not reached TAP_THRESHOLD:
            // released after 0.3 s it counts as a tap, after 0.6 s it does not.
            if (_isTapping)
            {
                DetectBuilding();
            }

            if (!isTouching)
            {
                return;
            }

            touchEndPos = Input.mousePosition;

            isTouching = false;
        }

        if (_tapTimerActive)
        {
            _tapTimer += Time.deltaTime;

            if (_tapTimer >= TAP_THRESHOLD)
            {
                _tapTimerActive = false;
                _isTapping = false;
            }
        }
    }

    private void HandleMobileInput()
    {
        if (!_enableControl) return;

        // Only a single finger is read. With two or more touches the frame does nothing, and the
        // tap timer does not advance.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                touchStartPos = touch.position;
                isTouching = true;

                _tapTimer = 0f;
                _tapTimerActive = true;
                _isTapping = true;
            }

            if (touch.phase == TouchPhase.Ended)
            {
                _tapTimerActive = false;

                if (_isTapping)
                {
                    DetectBuilding();
                }

                if (!isTouching)
                {
                    return;
                }

                touchEndPos = touch.position;
                isTouching = false;
            }

            if (_tapTimerActive)
            {
                _tapTimer += Time.deltaTime;

                if (_tapTimer >= TAP_THRESHOLD)
                {
                    _tapTimerActive = false;
                    _isTapping = false;

                    return;
                }
            }
        }
    }

    private void DetectBuilding()
    {
        _isBuildingHit = false;
        // The ray starts at the pointer's screen position, and the first collider it hits decides
        // the building.
        Ray ray = _mapCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            // A hit on the building already opened does not reopen it.
            if (hit.transform != _buildingHit.transform)
            {
                _buildingHit = hit;

                _levelInfo.SetLevelData(hit.collider);
                _isBuildingHit = true;

                OpenLevelInfo();
            }
        }
    }

    private void OpenLevelInfo()
    {
        _enableControl = false;

        // Must be read before ZoomIn sets the size to 7, or the size to return to would be lost.
        _zoomOutSize = _mapCamera.orthographicSize;

        StartCoroutine(ZoomIn(_buildingHit.collider.gameObject.transform));
    }

    private IEnumerator ZoomIn(Transform anchor)
    {
        _mapCamera.orthographicSize = 7;

        _levelInfo.Open();

        yield return new WaitForSeconds(0.15f);

        _exitButton.gameObject.SetActive(true);
        // Once parented, the camera moves with the building's transform until ZoomOut detaches it.
        _mapCamera.transform.SetParent(anchor);
    }

    public void CloseLevelInfo()
    {
        // Closing from code goes through the exit button's click listener, so it takes the same
        // path as a press.
        _exitButton.onClick.Invoke();
    }

    private IEnumerator ZoomOut()
    {
        // Restores the size that OpenLevelInfo saved before zooming in.
        _mapCamera.orthographicSize = _zoomOutSize;

        _exitButton.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.15f);

        // Control returns only after the camera is detached; the building can be opened again.
        _mapCamera.transform.SetParent(null);
        _buildingHit = default;

        _enableControl = true;
    }
}
