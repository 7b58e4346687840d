// Stand-in for the Unity engine: its values, its static services and its plain components. No sound
// device, no renderer, no browser: sound, URLs and screenshots keep their state and go to the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Engine values and services the game's scripts call, backed by the console, a text file and
	/// PNG files beside the program.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>A rotation, kept here as its Euler angles in degrees.</summary>
	public struct Quaternion
	{
		Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { angles = euler }; }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape, S }

	public static class Input
	{
		/// <summary>
		/// A key counts as pressed while PlayerLoop.keys holds it; no keyboard is read.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			PlayerLoop.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerLoop.HasQuit = true;
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void CaptureScreenshot(string filename, int superSize)
		{
			Debug.Log("Application.CaptureScreenshot: " + filename + " x" + superSize);
		}
	}

	/// <summary>Kept in a file, so values last from one run to the next; PLAYERPREFS_FILE sets its path.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split('\t');
						values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		/// <summary>
		/// Each SetInt or SetString rewrites the whole file at once, whereas Unity keeps changes in
		/// memory until Save or quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
				lines.Add((pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Texture> loaded = new Dictionary<string, Texture>();

		/// <summary>The asset Resources/path.png beside the program as a Texture; null where there is none.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Texture texture)) return texture;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] png = File.ReadAllBytes(file);
			// Unlike Unity's Resources, only PNGs load here; width and height are the big-endian
			// fields at bytes 16 and 20 of the PNG header.
			texture = new Texture { name = Path.GetFileNameWithoutExtension(file), width = BigEndian(png, 16), height = BigEndian(png, 20) };
			loaded[path] = texture;
			return texture;
		}

		static int BigEndian(byte[] bytes, int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Material : Object
	{
		public int renderQueue;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// Reading material gives this shared one, where Unity gives the renderer its own copy on
		/// first read.
		/// </summary>
		public Material sharedMaterial;

		/// <summary>Setting it makes that material the renderer's own, so sharedMaterial returns it too.</summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class ParticleSystem : Component { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Animation : Behaviour
	{
		public bool isPlaying;
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("AudioSource.Play on " + name);
		}

		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource.PlayOneShot " + ClipName(clip) + " on " + name); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("AudioSource.PlayClipAtPoint " + ClipName(clip) + " at " + position);
		}

		static string ClipName(AudioClip clip) { return clip == null ? "(no clip)" : clip.name; }
	}
}
