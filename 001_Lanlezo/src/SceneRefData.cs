/*
 * Asset storing a single scene path string, created from the BM menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SceneRefData", menuName = "BM/SceneRefData")]
public class SceneRefData : ScriptableObject
{
	[SerializeField]
	public string m_ScenePath;
}
