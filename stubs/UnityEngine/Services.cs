// Stand-in for the Unity engine's services (UnityEngine: Resources, TextAsset, JsonUtility, WWW, Application, Debug, script attributes), written for this project's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public readonly float height;

		public SpaceAttribute(float height) { this.height = height; }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
		public static void LogException(Exception exception) => Console.WriteLine(exception);
		// Nothing to pause outside the editor.
		public static void Break() => Console.WriteLine("Debug.Break");
	}

	public static class Application
	{
		// setter: stand-in only
		public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
		// setter: stand-in only
		public static string persistentDataPath { get; set; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-persistent")).FullName;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// A registered asset, else Application.dataPath/Resources/<path>.xml|.json|.txt as a TextAsset.
		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object asset) && asset != null) return asset;
			foreach (string ext in new[] { ".xml", ".json", ".txt" })
			{
				string file = Application.dataPath + "/Resources/" + path + ext;
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		// stand-in only: a GameObject registered here leaves the scene and becomes a prefab asset
		// (no messages, not found); register it before adding scripts so none of them wakes.
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject go)
			{
				go.transform.SetParent(null);
				go.isAsset = true;
				Engine.Refresh(go);
			}
		}
	}

	// Public fields and [SerializeField] non-public ones, no properties, as Unity's serializer.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } },
		};

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

		static void UnityFields(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			info.Properties.Clear();
			for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					p.Get = f.GetValue;
					p.Set = f.SetValue;
					info.Properties.Add(p);
				}
			// Made without a constructor when it has no parameterless one.
			if (info.CreateObject == null && info.Type.IsClass && info.Type.GetConstructor(Type.EmptyTypes) == null)
				info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(info.Type);
			if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(info.Type))
			{
				info.OnSerializing = o => ((ISerializationCallbackReceiver)o).OnBeforeSerialize();
				info.OnDeserialized = o => ((ISerializationCallbackReceiver)o).OnAfterDeserialize();
			}
		}
	}

	// A real HTTP GET started at construction; polled through isDone (coroutines wait for it).
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		string body, failure;

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await client.GetAsync(url))
					{
						body = await response.Content.ReadAsStringAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				done = true;
			});
		}

		public bool isDone => done;
		public string text => done ? body ?? "" : "";
		public string error => done ? failure : null;
	}
}
