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

    private void HandleEditorInput()
    {
    }

    private void HandleMobileInput()
    {
    }

    private void UpdateMovement()
    {
    }
}
