// Stand-in for Unity's static services: Time, Input (as the host sets it), Application (platform,
// frame rate, scene loading, the program's folder for data), PlayerPrefs (kept in a file), Debug
// (standard error), Physics.Raycast against BoxColliders, LayerMask, Gizmos (draws nothing),
// Resources, StaticBatchingUtility, Caching, AsyncOperation and WWW (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// These are writable fields here, whereas Unity's deltaTime and time are read-only values
		/// that the engine sets.
		/// </summary>
		public static float deltaTime, time, fixedDeltaTime = 0.02f, timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { X, Z }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// The device's part, set by the host.
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetTouch(int id, float x, float y, TouchPhase phase)
		{
			int i = touches.FindIndex(t => t.fingerId == id);
			Vector2 pos = new Vector2(x, y);
			Touch touch = new Touch { fingerId = id, position = pos, phase = phase, deltaPosition = i < 0 ? default(Vector2) : pos - touches[i].position };
			if (i < 0) touches.Add(touch); else touches[i] = touch;
		}
		/// <summary>An ended touch is gone after its frame; one that began or moved now stands still.</summary>
		internal static void EndFrame()
		{
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
				touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
		}
		internal static void Reset() { axes.Clear(); keys.Clear(); touches.Clear(); acceleration = Vector3.zero; }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, Android }

	public class AsyncOperation
	{
		public float progress = 0.9f;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		/// <summary>Where the game keeps its files: beside the program.</summary>
		public static string persistentDataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>The scene is built at the end of the frame.</summary>
		public static void LoadLevel(string name) { Runtime.RequestLoad(name, null, 1); }
		/// <summary>The scene is built at the end of the frame after next; progress stays at 0.9 until then.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Runtime.RequestLoad(name, op, 2);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Runtime.SceneName(index)); }
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL " + url); }
	}

	/// <summary>
	/// CleanCache clears nothing here and always reports success, while Unity's empties the cache.
	/// </summary>
	public static class Caching { public static bool CleanCache() { return true; } }

	/// <summary>Kept in a JSON file: its path from the PLAYERPREFS_FILE setting, else beside the program.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
		}
		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
					data = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
				return data;
			}
		}
		/// <summary>
		/// Every Set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, string kind, string value) { Data[key] = kind + value; File.WriteAllText(Path, JsonSerializer.Serialize(Data)); }
		static string Get(string key, string kind)
		{
			return Data.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;
		}
		public static void SetInt(string key, int value) { Set(key, "i:", value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:", value); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
		/// <summary>A fresh start reads the file again.</summary>
		internal static void Reload() { data = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class LayerMask
	{
		/// <summary>The project's layer names, by number; the host names its own layers.</summary>
		public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
		public static int NameToLayer(string name) { return Array.IndexOf(layerNames, name); }
		public static int GetMask(params string[] names)
		{
			int mask = 0;
			foreach (string n in names) if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
			return mask;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			return Raycast(origin, direction, out hit, maxDistance, ~(1 << 2));
		}
		/// <summary>Tests the ray against the enabled BoxColliders of active objects, as boxes along the world axes.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default(RaycastHit);
			float best = maxDistance;
			Vector3 dir = direction.normalized;
			foreach (GameObject go in Runtime.Objects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (!box.enabled) continue;
					Vector3 c = go.transform.TransformPoint(box.center), half = Vector3.Scale(go.transform.lossyScale, box.size) / 2;
					// near starts at 0, so a ray that starts inside a box hits it at distance 0
					// here; Unity's Raycast does not report a collider that the ray starts inside.
					float near = 0, far = best;
					bool miss = false;
					for (int a = 0; a < 3 && !miss; a++)
					{
						float o = a == 0 ? origin.x : a == 1 ? origin.y : origin.z, d = a == 0 ? dir.x : a == 1 ? dir.y : dir.z;
						float lo = (a == 0 ? c.x : a == 1 ? c.y : c.z) - Math.Abs(a == 0 ? half.x : a == 1 ? half.y : half.z);
						float hi = lo + 2 * Math.Abs(a == 0 ? half.x : a == 1 ? half.y : half.z);
						if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
						float t1 = (lo - o) / d, t2 = (hi - o) / d;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
						miss = near > far;
					}
					if (!miss && near <= best)
					{
						best = near;
						hit = new RaycastHit { collider = box, point = origin + dir * near };
					}
				}
			}
			return hit.collider != null;
		}
	}

	/// <summary>An editor drawing: the stand-in keeps the colour and matrix and draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Only logs the root's name and combines no meshes, unlike Unity.
		/// </summary>
		public static void Combine(GameObject root) { Debug.Log("StaticBatchingUtility.Combine " + root.name); }
	}

	/// <summary>Reads an asset shipped as Resources/NAME.json beside the program: the type's name and its fields.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
			string typeName = doc.RootElement.GetProperty("type").GetString();
			Type type = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) type = type ?? a.GetType(typeName);
			if (type == null) return null;
			Object asset = ScriptableObject.CreateInstance(type);
			asset.name = path;
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
			{
				FieldInfo f = type.GetField(p.Name);
				if (f != null) f.SetValue(asset, p.Value.Deserialize(f.FieldType));
			}
			return asset;
		}
	}

	/// <summary>A real HTTP GET; the http_proxy setting, when there is one, names the proxy.</summary>
	public class WWW
	{
		readonly Task<HttpResponseMessage> request;
		string m_text, m_error;
		public WWW(string url)
		{
			HttpClientHandler handler = new HttpClientHandler();
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
			request = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) }.GetAsync(url);
		}
		public bool isDone { get { return request.IsCompleted; } }
		void Finish()
		{
			if (m_text != null || m_error != null) return;
			try
			{
				HttpResponseMessage response = request.Result;
				if (response.IsSuccessStatusCode) m_text = response.Content.ReadAsStringAsync().Result;
				else { m_error = (int)response.StatusCode + " " + response.ReasonPhrase; m_text = ""; }
			}
			catch (Exception e) { m_error = (e.InnerException ?? e).Message; m_text = ""; }
		}
		public string text { get { Finish(); return m_text; } }
		public string error { get { Finish(); return m_error; } }
	}
}
