// Stand-in for the game engine's UnityEngine API (JsonUtility): Newtonsoft.Json with the engine's serialization rules:
// public and [SerializeField] fields (not [NonSerialized]), no properties, no engine Object references.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		class Resolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				var list = new List<JsonProperty>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Object).IsAssignableFrom(f.FieldType) || !Engine.Copyable(f.FieldType)) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
						if (list.Exists(p => p.PropertyName == f.Name)) continue;
						JsonProperty p2 = CreateProperty(f, memberSerialization);
						p2.Readable = p2.Writable = true;
						list.Add(p2);
					}
				return list;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract c = base.CreateObjectContract(objectType);
				if (typeof(Object).IsAssignableFrom(objectType)) c.DefaultCreator = null;
				return c;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new Resolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore
		};

		public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, settings); }

		/// <summary>
		/// Newtonsoft also accepts a top-level array or primitive here, unlike Unity, whose
		/// JsonUtility throws when the JSON does not represent an object type.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }

		public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}
	}
}
