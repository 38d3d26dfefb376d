using UnityEngine;
using TMPro;

public class CameraMove : MonoBehaviour
{
    [SerializeField] private Vector2 minPosition; // Giới hạn tọa độ nhỏ nhất
    [SerializeField] private Vector2 maxPosition; // Giới hạn tọa độ lớn nhất
    [SerializeField] private float dragSpeed = 0.1f; // Tốc độ di chuyển camera

    private Vector2 touchStartPos;
    private Vector2 touchEndPos;
    private bool isTouching = false;
    public bool moveCamera = false; // Thêm cờ để xác định có cho phép camera di chuyển hay không
    private bool _enableControl = default;
    [SerializeField] GameObject _levelInfo;

    void Update()
    {
        // The editor has no touch input, so it uses a separate input path from device builds.
        if (Application.isEditor)
        {
            HandleEditorInput();
        }
        else
        {
            HandleMobileInput();
        }
    }

    /// <summary>
    /// A drag with the mouse moves the camera; not while the level info is open.
    /// </summary>
    private void HandleEditorInput()
    {
        _enableControl = !_levelInfo.activeSelf;
        if (Input.GetMouseButtonDown(0))
        {
            touchStartPos = Input.mousePosition;
            isTouching = true;
        }
        else if (Input.GetMouseButtonUp(0))
            isTouching = false;
        moveCamera = isTouching && _enableControl;
        if (moveCamera)
        {
            touchEndPos = Input.mousePosition;
            UpdateMovement();
        }
    }

    private void HandleMobileInput()
    {
        _enableControl = !_levelInfo.activeSelf;
        if (Input.touchCount != 1)
            return;
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
            touchStartPos = touch.position;
        isTouching = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
        moveCamera = touch.phase == TouchPhase.Moved && _enableControl;
        if (moveCamera)
        {
            touchEndPos = touch.position;
            UpdateMovement();
        }
    }

    /// <summary>
    /// The camera follows the finger over the ground (screen x as world x, screen y as world z), kept
    /// within the limits.
    /// </summary>
    private void UpdateMovement()
    {
        Vector2 delta = (touchStartPos - touchEndPos) * dragSpeed;
        touchStartPos = touchEndPos;
        Vector3 position = transform.position + new Vector3(delta.x, 0f, delta.y);
        position.x = Mathf.Clamp(position.x, minPosition.x, maxPosition.x);
        position.z = Mathf.Clamp(position.z, minPosition.y, maxPosition.y);
        transform.position = position;
    }
}
