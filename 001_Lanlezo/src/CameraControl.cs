using UnityEngine;
using Cinemachine;

/// <summary>
/// Holds the camera root and a Cinemachine virtual camera for other scripts to reach.
/// </summary>
public class CameraControl : MonoBehaviour
{
    [SerializeField] Transform _camRoot;
    [SerializeField] CinemachineVirtualCamera _vCam;

    void Awake()
    {
    }

    public void SetCamFollow(Transform follow, float waitDuration, float delay)
    {

    }
}
