using UnityEngine;

[CreateAssetMenu(fileName = "LevelData", menuName = "Scriptables/LevelData")]
public class LevelData : ScriptableObject
{
	public string LevelName;

	/// <summary>
	/// LevelIndex is set by hand and is not checked against LevelName or asset order.
	/// </summary>
	public int LevelIndex;

	public Sprite LevelImage;

	/// <summary>
	/// The level info panels that show this level show it afresh.
	/// </summary>
	public void NotifyObservers()
	{
		foreach (DisplayLevelInfo info in FindObjectsOfType<DisplayLevelInfo>(true))
			if (info._levelData == this)
				info.Open();
	}
}
