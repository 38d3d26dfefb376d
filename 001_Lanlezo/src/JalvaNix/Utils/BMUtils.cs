using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace JalvaNix.Utils
{
	public static class BMUtils
	{
		private static HashSet<string> sfxName;

		#region Game Methods

		public static Vector3 CalculateVerticalCenter(Transform trans)
		{
			return new Vector3(0, 0.5f);
		}

		public static Vector3 CalculateVerticalTop(Transform trans)
		{
			return new Vector3(0, 1f);
		}

		public static Color ConvertGammaToLinear(Color color)
		{
			float red = (float)Math.Pow(color.r, 2.2F);
			float green = (float)Math.Pow(color.g, 2.2F);
			float blue = (float)Math.Pow(color.b, 2.2F);

			return new Color(red, green, blue);
		}

		public static bool HasParameter(int paramHash, Animator animator)
		{
			return false;
		}

		public static T GetDataPram<T>(Dictionary<string, object> data, string key, bool logNull = false)
		{
			if (data != null && data.TryGetValue(key, out object value) && value != null)
				return (T)value;
			if (logNull)
				EditorLog("GetDataPram : no value for " + key);
			return default(T);
		}

		public static void SetupButtonsEvents(params object[] buttonActionList)
		{
			int length = buttonActionList.Length;
			int index = 0;
			while (index < (length - 1))
			{
				Button btn = (Button) buttonActionList[index];
				var action = (UnityAction)buttonActionList[index + 1];

				SetupButton(btn, action);

				index += 2;
			}
		}

		public static void RemoveButtonsEvent(params object[] buttonActionList)
		{
			int length = buttonActionList.Length;
			int index = 0;
			while (index < (length - 1))
			{
				Button btn = (Button)buttonActionList[index];
				var action = (UnityAction)buttonActionList[index + 1];

				UIDialogButton uiButton = btn.GetComponent<UIDialogButton>();
				if (uiButton != null)
					uiButton.onClick.RemoveListener(action);
				else 
					btn.onClick.RemoveListener(action);

				index += 2;
			}
		}

		public static void SetupButton(Button btn, UnityAction action)
		{
			UIDialogButton uiButton = btn.GetComponent<UIDialogButton>();
			if (uiButton != null)
				uiButton.onClick.AddListener(action);
			else
				btn.onClick.AddListener(action);
		}

		public static void SetupButtons(params (Button, UnityAction) [] pairs)
		{
			foreach (var pair in pairs)
			{
				SetupButton(pair.Item1, pair.Item2);
			}
		}

		public static void PlaySFX(string id, bool checkContains = false, float delay = 0f)
		{
			if (checkContains)
			{
				if ((sfxName != null) && (sfxName.Contains(id))) return;
				if (sfxName == null) sfxName = new HashSet<string>();
				sfxName.Add(id);
				BMSoundFX._api.StartCoroutine(RemoveSfxIdRoutine(id, delay));
			}
			BMSoundFX.Play(id, Vector3.zero);
		}

		public static void ClearSfxIdCache()
		{
			sfxName = null;
		}

		static IEnumerator RemoveSfxIdRoutine(string id, float delay)
		{
			yield return new WaitForSeconds(delay);
			sfxName.Remove(id);
		}

		#endregion

		#region Logger Methods

		public static void EditorLog(string message, LogType logType = LogType.Warning, UnityEngine.Object context = null)
		{
			#if UNITY_EDITOR
				if(context)
					Debug.unityLogger.Log(logType, "<color=cyan><b><i>Log : </i></b></color><color=yellow><b>[ " + context.name + " ]</b></color> <color=green>" + message + "</color>");
				else 
					Debug.unityLogger.Log(logType, "<color=cyan><b><i>Log : </i></b></color> <color=green>" + message + "</color>");
			#endif
		}

		#endregion
	}
}
