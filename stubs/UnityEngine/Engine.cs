// Stand-in for the rest of the Unity engine that the scripts call, not Unity itself: math, the screen, the
// application, PlayerPrefs, Resources, sound, colliders, WWW and the Android device. Settings are plain
// static fields that the host sets (language, platform, screen, where files live).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Spanish, Unknown }
	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, WindowsPlayer, LinuxPlayer }
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static readonly System.Random rnd = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
		/// <summary>
		/// max is never returned here; Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}

	public static class GUI
	{
		/// <summary>
		/// Returns the text unchanged; Unity draws the field and returns what the user typed.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static float density = 2f;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool fullScreen;
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string version = "1.0";
		public static string strCachePath = Path.Combine(Path.GetTempPath(), "jikobukken-cache");
		public static string temporaryCachePath { get { Directory.CreateDirectory(strCachePath); return strCachePath; } }
		public static string loadedLevelName { get { return StandIn.strLoadedScene; } }
		public static void LoadLevel(string name) { StandIn.LoadScene(name); }
		public static void OpenURL(string url) { StandIn.Report("url", url); }
		public static void Quit() { StandIn.Report("app", "quit"); StandIn.bQuit = true; }
	}

	// PlayerPrefs: kept in memory, and written to the file StandIn.PlayerPrefsPath names on Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (StandIn.PlayerPrefsPath != null && File.Exists(StandIn.PlayerPrefsPath)) {
					foreach (string strLine in File.ReadAllLines(StandIn.PlayerPrefsPath)) {
						string[] strArr = strLine.Split('\t');
						if (strArr.Length != 3) continue;
						string strValue = Uri.UnescapeDataString(strArr[2]);
						prefs[Uri.UnescapeDataString(strArr[1])] = strArr[0] == "int" ? (object)int.Parse(strValue) : strValue;
					}
				}
				return prefs;
			}
		}

		internal static void Forget() { prefs = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		/// <summary>
		/// Nothing is written unless Save is called; Unity also writes PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			if (StandIn.PlayerPrefsPath == null) return;
			File.WriteAllLines(StandIn.PlayerPrefsPath, Prefs.Select(p =>
				(p.Value is int ? "int" : "string") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString())));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	// Resources: a file under the Resources folder is a TextAsset; "Audio/..." a blank one-second clip; any other
	// path a blank placeholder object (missing art) tagged with its folder's name, whose children and components
	// (widgets, tweens, colliders, buttons) appear, blank, when the code asks for them.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string strName = path.Split('/').Last();
			if (path.StartsWith("Audio/")) return new AudioClip { name = strName };
			string strDir = Path.Combine(StandIn.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			string strFile = Directory.Exists(strDir) ? Directory.GetFiles(strDir, strName + ".*").FirstOrDefault() : null;
			if (strFile != null) return new TextAsset { name = strName, text = File.ReadAllText(strFile) };
			// A path with no asset gives a placeholder here, never null as in Unity.
			string[] strArrPath = path.Split('/');
			var go = new GameObject(strName) { bPlaceholder = true, bAsset = true, tag = strArrPath.Length > 1 ? strArrPath[strArrPath.Length - 2] : "Untagged" };
			StandIn.roots.Remove(go);
			return go;
		}
		/// <summary>
		/// Does nothing here; Unity unloads the assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool bPlaying;
		float fStartTime;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get { return bPlaying && (loop || clip == null || Time.time - fStartTime < clip.length); } }
		public void Play()
		{
			bPlaying = true;
			fStartTime = Time.time;
			StandIn.Report("sound", "play " + clip?.name);
		}
		public void Stop()
		{
			if (isPlaying) StandIn.Report("sound", "stop " + clip?.name);
			bPlaying = false;
		}
	}

	public static class AudioListener
	{
		static float fVolume = 1f;
		public static float volume
		{
			get { return fVolume; }
			set { fVolume = value; StandIn.Report("sound", "listener volume " + value); }
		}
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	// WWW: a file:// address is read at once; an http:// one is fetched on another thread. As in Unity, what the
	// request shows changes only between frames: the first look in a frame takes its state, giving it up to a second
	// of real time to answer on the very first look, 5 ms on each later one. Until it is done error is null, text empty.
	public class WWW
	{
		public string url { get; }
		public string error { get { return isDone ? strError : null; } }
		public byte[] bytes { get { return isDone ? byteArr : new byte[0]; } }
		public bool isDone {
			get {
				if (iFrame != Time.frameCount) {
					bDone = request == null || request.Wait(iFrame < 0 ? 1000 : 5);
					iFrame = Time.frameCount;
				}
				return bDone;
			}
		}
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		readonly System.Threading.Tasks.Task request;
		string strError;
		byte[] byteArr = new byte[0];
		int iFrame = -1;
		bool bDone;

		public WWW(string url)
		{
			this.url = url;
			try {
				var uri = new Uri(url);
				if (uri.IsFile) byteArr = File.ReadAllBytes(uri.LocalPath);
				else request = System.Threading.Tasks.Task.Run(() => Fetch(uri));
			} catch (Exception e) {
				strError = e.Message;
			}
		}

		void Fetch(Uri uri)
		{
			try {
				using (var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
					var response = client.GetAsync(uri).GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) strError = (int)response.StatusCode + " " + response.ReasonPhrase;
					else byteArr = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
			} catch (Exception e) {
				strError = e.Message;
			}
		}
	}

	// The Android device: DisplayMetrics from Screen's size and density.
	public class AndroidJavaObject
	{
		protected readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		public AndroidJavaObject(string className, params object[] args) { }
		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }
		public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject { return (T)new AndroidJavaObject(methodName); }
		/// <summary>
		/// Only getMetrics has an effect, and no Java call is made; Unity forwards any method to
		/// Java.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			if (methodName != "getMetrics") return;
			var metrics = (AndroidJavaObject)args[0];
			metrics.fields["density"] = Screen.density;
			metrics.fields["xdpi"] = Screen.density * 160f;
			metrics.fields["ydpi"] = Screen.density * 160f;
			metrics.fields["widthPixels"] = Screen.width;
			metrics.fields["heightPixels"] = Screen.height;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)new AndroidJavaObject(fieldName); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { StandIn.LoadScene(sceneName); }
	}
}

// Imported by SocialManager and PurchaseM, nothing in them is called.
namespace UnityEngine.UI { public class Text { } }
namespace UnityEngine.Events { public class UnityEvent { } }
