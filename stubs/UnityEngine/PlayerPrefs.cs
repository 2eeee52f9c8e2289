// Stand-in for the game engine's UnityEngine API (PlayerPrefs, Resources): prefs kept in memory, loaded from the JSON
// file at PlayerPrefs.FilePath on first use and written there by Save; Resources.Load returns what the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string mPath = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
		static Dictionary<string, object> prefs;

		public static string FilePath { get { return mPath; } set { mPath = value; prefs = null; } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (mPath != null && File.Exists(mPath))
					foreach (var p in JObject.Parse(File.ReadAllText(mPath)).Properties())
						prefs[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value
							: p.Value.Type == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
				return prefs;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		/// <summary>
		/// Only an explicit call writes the file in this stub; Unity also saves prefs on its own
		/// when the application quits.
		/// </summary>
		public static void Save()
		{
			if (mPath == null) return;
			var o = new JObject();
			foreach (var p in Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
				o[p.Key] = p.Value is int ? new JValue((int)p.Value) : p.Value is float ? new JValue((double)(float)p.Value) : new JValue((string)p.Value);
			File.WriteAllText(mPath, o.ToString(Formatting.Indented));
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

		// Host hook: what Load(path) returns. A GameObject becomes an asset (prefab): no lifecycle for it or its children.
		public static void Register(string path, Object asset)
		{
			registry[path] = asset;
			var go = asset as GameObject;
			if (go == null) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.mGameObject.isAsset = true;
				Engine.objects.Remove(t.mGameObject);
			}
			Engine.Refresh(go);
		}

		public static Object Load(string path)
		{
			Object o;
			return registry.TryGetValue(path, out o) ? o : null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			if (o is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance)) return ((GameObject)o).GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>
		/// Does nothing in this stub; Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		/// <summary>
		/// Returns nothing and frees nothing in this stub; Unity returns an AsyncOperation and
		/// unloads assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
