// Stand-in for Cinemachine's CinemachineVirtualCamera and CinemachineBrain: the brain, on the camera, takes each
// LateUpdate the place of the live virtual camera (highest Priority, then the latest enabled), which follows its Follow
// target at its follow offset and turns to its LookAt target. Cuts, no blends.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        private static int _activations;
        internal int activation;

        public int Priority = 10;
        public Transform Follow;
        public Transform LookAt;

        /// <summary>Stand-in for the Body (Transposer) follow offset, in world space.</summary>
        public Vector3 followOffset = new Vector3(0f, 0f, -10f);

        private void OnEnable() => activation = ++_activations;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        private void LateUpdate()
        {
            CinemachineVirtualCamera live = FindObjectsOfType<CinemachineVirtualCamera>()
                .OrderByDescending(v => v.Priority).ThenByDescending(v => v.activation).FirstOrDefault();
            if (live == null) return;
            Transform t = live.transform;
            if (live.Follow != null) t.position = live.Follow.position + live.followOffset;
            if (live.LookAt != null) t.LookAt(live.LookAt);
            transform.SetPositionAndRotation(t.position, t.rotation);
        }
    }
}
