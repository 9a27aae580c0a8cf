// Stand-in for the Unity engine's values, services and assets: no rendering, only the members that
// the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Spherical interpolation along the shorter arc, normalised.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
				wa = MathF.Sin((1 - t) * angle) / sin;
				wb = MathF.Sin(t * angle) / sin;
			}
			Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		// The frame's length times timeScale.
		public static float deltaTime;
		internal static float time;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void Save()
		{
			// Nothing to write: the values live in memory only.
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to the standard console, unlike Unity, which sends messages to its own log; the
		/// sound test relies on this by capturing Console output.
		/// </summary>
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Component { }

	public class Animator : Behaviour
	{
		/// <summary>
		/// Only logs a line, unlike Unity's Animator, which sets the trigger parameter so that the
		/// animation state can change.
		/// </summary>
		public void SetTrigger(string name)
		{
			Debug.Log(gameObject.name + " animates " + name);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Debug.Log("Sound: " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		// The camera on the object tagged "MainCamera".
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}
}
