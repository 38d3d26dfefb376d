/*
 * MonoBehaviour whose Update runs once per frame while the component is enabled.
 */
using UnityEngine;

public class LookAtCam : MonoBehaviour
{
	private void Update()
	{
	}
}
