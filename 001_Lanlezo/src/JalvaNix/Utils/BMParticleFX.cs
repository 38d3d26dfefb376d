/*
 * Spawns particle-effect prefabs loaded from Resources under "Effects/" plus the id and returns
 * the new object. Callers choose world or parent-local placement and an optional parent. Play uses
 * the parent's position, or the origin when there is no parent, and routes to the rotation
 * overload.
 */
using UnityEngine;

namespace JalvaNix.Utils
{
	public class BMParticleFX
	{
		public static GameObject Play(string effectId, Transform parent = null)
		{
			Vector3 pos = (parent == null) ? Vector3.zero : parent.transform.position;

			// Passing Quaternion.identity selects the overload that instantiates with a position
			// and rotation.
			return PlayAt(effectId, pos, Quaternion.identity, parent);
		}

		public static GameObject PlayAt(string effectId, Vector3 pos, Transform parent = null)
		{
			GameObject go = GameObject.Instantiate(Resources.Load("Effects/" + effectId)) as GameObject;

			if (parent != null)
			{
				// SetParent keeps the current world pose, so the world-space position assignment
				// that follows is what places the effect.
				go.transform.SetParent(parent);
				go.transform.position = pos;
			}
			else
			{
				go.transform.position = pos;
			}

			return go;
		}

		public static GameObject PlayAtLocalPos(string effectId, Vector3 pos, Transform parent = null)
		{
			GameObject go = GameObject.Instantiate(Resources.Load("Effects/" + effectId)) as GameObject;

			if (parent != null)
			{
				go.transform.SetParent(parent);
				// The position is relative to the parent; for example, an unrotated, unscaled
				// parent at (10,0,0) with pos (1,0,0) puts the effect at world (11,0,0).
				go.transform.localPosition = pos;
			}
			else
			{
				// With no parent, pos is treated as a world position.
				go.transform.position = pos;
			}

			return go;
		}

		public static GameObject PlayAt(string effectId, Vector3 pos, Quaternion quaternion, Transform parent = null)
		{
			GameObject go = GameObject.Instantiate(Resources.Load("Effects/" + effectId), pos, quaternion) as GameObject;

			if (parent != null)
			{
				// The effect was already spawned at pos with this rotation, and SetParent keeps
				// that world pose.
				go.transform.SetParent(parent);
			}
			else
			{
				go.transform.position = pos;
			}

			return go;
		}

		public static GameObject PlayAtWithOffset(string effectId, Vector3 pos, Transform parent = null)
		{
			// Both branches set the world position, so placement matches the three-argument
			// PlayAt.
			GameObject go = GameObject.Instantiate(Resources.Load("Effects/" + effectId)) as GameObject;

			if (parent != null)
			{
				go.transform.SetParent(parent);
				go.transform.position = pos;
			}
			else
			{
				go.transform.position = pos;
			}

			return go;
		}
	}
}
