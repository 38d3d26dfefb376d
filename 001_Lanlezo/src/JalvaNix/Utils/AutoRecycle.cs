using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalvaNix.Utils
{
	public class AutoRecycle : MonoBehaviour
	{
		/// <summary>
		/// Unity runs this Start as a coroutine that waits one frame and then ends.
		/// </summary>
		IEnumerator Start()
		{
			yield return null;
		}	
	}
}
