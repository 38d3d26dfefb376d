/*
 * Loads static data tables and indexes them by row type. Helper.Load reads the staticVersions list
 * and loads each listed file from a saved copy or Resources. It hands each file to the IParser,
 * which picks a row type by file key and fills DataBase's per-type id and key tables. A deferred
 * server request then reparses files whose version changed, saves them locally and updates the
 * version list. Helper.Init must run first, since Load uses the singleton and its parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanlezo.Core;
using UnityEngine;

namespace Lanlezo.Statics
{
	//======================================================
	public class Parser : IParser
	{
		/// <summary>
		/// Maps a file key to its row type; any other key is ignored without error.
		/// </summary>
		public void ParseStatic(string key, string jsonString)
		{
			switch (key)
			{
				case "statics": DataBase.Parse<RemoteConfig>(jsonString); break;
				case "locale": DataBase.Parse<Locale>(jsonString); break;
			}
		}
	}

	//======================================================
	public class Data
	{
		/// <summary>
		/// A row is filed under both id and key in DataBase.
		/// </summary>
		public int id;
		public string key;
		/// <summary>
		/// Called once per row right after JsonUtility fills the public fields, so a subclass can
		/// derive extra state; the base does nothing.
		/// </summary>
		public virtual void ParseJson()
		{
		}
	}

	//======================================================
	public class DataBase
	{
		public enum TYPE_BY
		{
			ID,
			KEY,
		}

		private static bool _initialized;
		/// <summary>
		/// Outer key is the row type, inner key the row's id or key; both tables hold the same row
		/// objects.
		/// </summary>
		private static Dictionary<Type, Dictionary<int, object>> object_set_by_id;
		private static Dictionary<Type, Dictionary<string, object>> object_set_by_key;

		public static bool Initialized => _initialized;

		/// <summary>
		/// Parse neither checks nor sets this flag.
		/// </summary>
		public static void SetInitialized() { _initialized = true; }

		/// <summary>
		/// Rows merge into the existing tables: a row with a repeated id or key overwrites the
		/// earlier one, and older rows stay. Example: rows {id:1,key:"a"} then {id:1,key:"b"} leave
		/// id 1 pointing at the second row, while "a" still maps to the first.
		/// </summary>
		public static void Parse<T>(string jsonString) where T : new()
		{
			var type = typeof(T);
			if (!object_set_by_id.ContainsKey(type)) { object_set_by_id[type] = new Dictionary<int, object>(); }
			if (!object_set_by_key.ContainsKey(type)) { object_set_by_key[type] = new Dictionary<string, object>(); }
			var key_by_id = object_set_by_id[type];
			var key_by_string = object_set_by_key[type];

			var data = new Helper.JsonData(jsonString);
			int count = data.elementCount;
			for (int n = 0; n < count; n++)
			{
				// T must derive from Data, as e is used as Data below.
				var e = JsonUtility.FromJson<T>(data[n]) as Data;
				e.ParseJson();

				key_by_id[e.id] = e;
				// Keyless rows are all filed under the literal "null", so each overwrites the last
				// there.
				key_by_string[e.key ?? "null"] = e;
			}
		}

		/// <summary>
		/// Runs before any DataBase member is used, so both tables exist before Parse.
		/// </summary>
		static DataBase()
		{
			object_set_by_id = new Dictionary<Type, Dictionary<int, object>>();
			object_set_by_key = new Dictionary<Type, Dictionary<string, object>>();
		}
		public static int GetCount<T>()
		{
			var type = typeof(T);
			// Counts the id table, which can differ from the key table when ids or keys repeat.
			return object_set_by_id.TryGetValue(type, out var set) ? set.Count : 0;
		}
		public static T Get<T>(int id)
		{
			var type = typeof(T);
			// Returns default(T), null for classes, when the type or id is absent.
			return object_set_by_id.TryGetValue(type, out var set) && set.TryGetValue(id, out var o) ? (T)o : default;
		}
		public static T Get<T>(string key)
		{
			var type = typeof(T);
			return object_set_by_key.TryGetValue(type, out var set) && set.TryGetValue(key, out var o) ? (T)o : default;
		}

		public static bool ContainsKey<T>(string key)
		{
			var type = typeof(T);
			return object_set_by_key.TryGetValue(type, out var set) && set.TryGetValue(key, out var o);
		}

		public static string[] GetKeys<T>()
		{
			var type = typeof(T);
			// Returns null rather than an empty array for a type never parsed.
			return object_set_by_key.TryGetValue(type, out var e) ? e.Keys.ToArray() : null;
		}

		public static int[] GetIds<T>()
		{
			var type = typeof(T);
			return object_set_by_id.TryGetValue(type, out var e) ? e.Keys.ToArray() : null;
		}

		public static T[] GetValues<T>(TYPE_BY by)
		{
			var type = typeof(T);
			// by picks which table to read; with repeated ids or keys the two can hold different
			// rows.
			return by==TYPE_BY.ID ? (object_set_by_id.TryGetValue(type, out var i) ? i.Select(x => (T)x.Value).ToArray() : null) : (object_set_by_key.TryGetValue(type, out var s) ? s.Select(x => (T)x.Value).ToArray() : null);
		}
		public static List<T> GetValuesToList<T>(TYPE_BY by)
		{
			var type = typeof(T);
			return by==TYPE_BY.ID ? (object_set_by_id.TryGetValue(type, out var i) ? i.Select(x => (T)x.Value).ToList() : null) : (object_set_by_key.TryGetValue(type, out var s) ? s.Select(x => (T)x.Value).ToList() : null);
		}

	}

	//======================================================
	public static class ExtensionMethod
	{
		public static string Locale(this string key)
		{
			return LocalizeManager.Instance.GetValue(key);
		}

		public static string Locale(this string key, params object[] parameters)
		{
			return LocalizeManager.Instance.GetValue(key, parameters);
		}
	}

	//======================================================
	public class Helper
	{
		/// <summary>
		/// Receives whether the server request succeeded; it fires before changed files are
		/// reparsed.
		/// </summary>
		public delegate void LoadingListener(bool isSuccess);

		/// <summary>
		/// A table file's rows: the elements of its "data" array, each as JSON text.
		/// </summary>
		public class JsonData
		{
			private readonly SimpleJSON.JSONNode _rows;

			public JsonData(string json) { _rows = SimpleJSON.JSONNode.Parse(json)[DATA]; }

			public int elementCount => _rows.Count;

			public string this[int n] => _rows[n].ToString();
		}

		public static Helper singleton;

		private const string POST_FIX = ".json";
		private const string VERSION = "versions";
		private const string DATA = "data";
		private const string SEP = "/";

		private SimpleJSON.JSONNode statics;

		private IParser _parser;

		/// <summary>
		/// Maps file name to version; it starts from ResourcesManager's staticVersions and is
		/// replaced by the server's list after an update.
		/// </summary>
		private static SimpleJSON.JSONClass staticVersionSet;

		private static string URL => "statics";
		public static string staticVersions => (staticVersionSet!=null) ? staticVersionSet.ToString() : null;

		public static void Init(IParser parser)
		{
			singleton = new Helper();
			singleton._parser = parser;
		}

		public static void Load(LoadingListener callback)
		{
			// Local files are parsed synchronously before the server request, so tables are usable
			// before any reply.
			var helper = singleton;

			if (!helper.LoadFromResources())
			{
				DebugEx.LogError("Static/Resources ... failed");
				return;
			}

			// With no version list nothing is parsed here, and the server step ends early too.
			foreach (var file in staticVersionSet?.ToDictionary(true) ?? new Dictionary<string, int>())
			{
				string json = null;
				if (helper.LoadData(ResourcesManager.STATICS_FOLDER + SEP + file.Key, file.Value, ref json))
					helper._parser.ParseStatic(file.Key, json);
			}

			ServerConnector.THREAD_ACTION_DEFERRED(helper.Co_LoadFromServer(callback));
		}

		private bool LoadFromResources()
		{
			// Returns true even when no version list is found.
			var json = ResourcesManager.GetStaticJson("staticVersions");

			if (null==json)
			{
				DebugEx.Log("Static/Resources ... no empty");
				return true;
			}

			staticVersionSet = json.AsObject;
			return true;
		}

		private System.Collections.IEnumerator Co_LoadFromServer(LoadingListener callback)
		{
			bool isSuccess = false;
			string resultString = null;
			// The lambda stores the outcome for the lines below while the coroutine waits on
			// C_POST.
			yield return ServerConnector.C_POST(URL + POST_FIX, null, (success, result) => { isSuccess = success; resultString = result; });
			DebugEx.Log($"Static/Server ... {isSuccess} {resultString}");

			if (callback!=null) { callback.Invoke(isSuccess); }
			if (!isSuccess) { yield break; }

			var json = SimpleJSON.JSONNode.Parse(resultString);
			if (json.IsNull)
			{ yield break; }

			json = json.AsObject;
			var versionSet = json[VERSION];
			if (versionSet.IsNull)
			{ yield break; }

			if (staticVersionSet == null) { yield break; }

			var files = staticVersionSet.ToDictionary(true);
			if (files.Count == 0)
			{ yield break; }

			var fileVersionSet = versionSet.AsObject.ToDictionary(true);

			// Only files known locally whose server version differs are updated. Example: local
			// {locale:3, statics:5} and server {locale:4, statics:5} select just locale.
			var targetFiles = files
				.Where(x => fileVersionSet.ContainsKey(x.Key) && fileVersionSet[x.Key] != x.Value)
				.Select(x => x.Key)
				.ToArray();

			// When a post is in progress, the file names are pushed to it, and its checker is
			// polled each frame until false before PopFiles.
			var standalone = ServerConnector.singleton.currentPost == null;
			if (!standalone)
			{ ServerConnector.singleton.PushFiles(targetFiles); }

			// apply
			foreach (var e in targetFiles)
			{
				if (json[e].IsNull)
				{ continue; }

				_parser.ParseStatic(e, json[e].ToString());
			}

			if (!standalone)
			{
				while (ServerConnector.singleton.currentPost.checker.Invoke()) { yield return null; }
				ServerConnector.singleton.PopFiles();
			}

			// Saving comes after parsing and waiting; each SaveToLocal rewrites the whole version
			// file.
			foreach (var e in targetFiles)
			{
				if (json[e].IsNull)
				{ continue; }
				SaveToLocal(ResourcesManager.STATICS_FOLDER + SEP + e, fileVersionSet[e], json[e].ToString());
			}

			// Replaces the whole map with the server's, including files not held locally.
			staticVersionSet = versionSet.AsObject;
		}

		public bool LoadData(string fileName, int version, ref string loadedString)
		{
			// Version 0 means use the Resources copy; any other version tries the saved copy first
			// and falls back to Resources.
			if (version != 0)
			{
				string json;
				if ((json = FileSaveUtil.Load(fileName)) != null)
				{
					DebugEx.Log("From LocalPrefs - " + fileName);
					loadedString = json;
					return true;
				}
			}

			var resourceJson = ResourcesManager.GetStaticJson(fileName);
			if (!resourceJson.IsNull)
			{
				DebugEx.Log($"From Resources({fileName}) - {resourceJson.GetHashCode()}");
				loadedString = resourceJson.ToString();
				return true;
			}

			return false;
		}

		public void SaveToLocal(string fileName, int version, string loadedString)
		{
			DebugEx.Log($"Save To ({fileName}), {loadedString.GetHashCode()}");
			FileSaveUtil.Save(fileName, loadedString);
			// Records the version under the last path segment, so "folder/locale" becomes
			// "locale", then saves the full map.
			staticVersionSet[fileName.Split(new[] { SEP }, StringSplitOptions.RemoveEmptyEntries).Last()] = version;
			FileSaveUtil.Save(ResourcesManager.STATICS_FOLDER + SEP + "staticVersions", staticVersionSet.ToString(true));
		}
	}

	/// <summary>
	/// One localized text row with one field per language; id_ avoids reusing Data's id name.
	/// </summary>
	public class Locale : Data
	{
		public string en = null;
		public string zh_simp = null;
		public string zh_trad = null;
		public string ja = null;
		public string ko = null;
		public string de = null;
		public string fr = null;
		public string es = null;
		public string po = null;
		public string ar = null;
		public string it = null;
		public string tu = null;
		public string th = null;
		public string id_ = null;
		public string ru = null;
	}
}
