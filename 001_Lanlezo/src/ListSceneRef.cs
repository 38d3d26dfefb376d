/*
 * Serializable wrapper holding a list of SceneRefData asset references.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListSceneRef
{
	public List<SceneRefData> SceneRefs;
}
