// Stand-in for the Unity engine's objects, components and scene hierarchy: no rendering, only the
// members that the game's scripts call. EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// False for null and for a destroyed object, as `if (btn_Pause)` expects.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		// Puts a copy of the object, with its children and components, into the scene; references
		// inside the copied hierarchy point at the copies.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, and passing a component throws
			// InvalidCastException. Unity instead copies the component's whole GameObject and
			// returns the copied component.
			GameObject copy = EngineHost.Copy((GameObject)(Object)original, null, map);
			foreach (Object o in map.Values.ToList())
				EngineHost.Remap(o, map);
			EngineHost.Send(copy, "Awake");
			return (T)map[original];
		}

		/// <summary>
		/// Marks the object and its whole tree destroyed at once, whereas Unity delays destruction
		/// until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!go) {
				if (obj != null)
					obj.destroyed = true;
				return;
			}
			if (go.activeInHierarchy && go.inScene)
				EngineHost.Send(go, "OnDisable");
			go.transform.Detach();
			foreach (GameObject g in EngineHost.Tree(go, false)) {
				g.destroyed = true;
				g.transform.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return EngineHost.Scene().SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => !c.destroyed);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { name = name, gameObject = this };
			EngineHost.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal bool inScene {
			get {
				Transform t = transform;
				while (t.parent != null)
					t = t.parent;
				return EngineHost.roots.Contains(t.gameObject);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			if (inScene && activeInHierarchy)
				EngineHost.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
		}

		public void SetActive(bool value)
		{
			if (active && !value && inScene && activeInHierarchy)
				EngineHost.Send(this, "OnDisable");
			active = value;
		}

		// Calls the named method on every component that has it.
		public void SendMessage(string methodName, object value)
		{
			// A method that no component has is skipped silently; Unity's SendMessage by default
			// logs an error when no receiver exists.
			foreach (Component c in components.ToList())
				EngineHost.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.Scene().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return EngineHost.Scene().FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the routine at once up to its first yield; EngineHost.Step resumes it.
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.Resume(this, routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true) {
				EngineHost.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				Detach();
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else
					EngineHost.roots.Add(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		internal void Detach()
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				EngineHost.roots.Remove(gameObject);
			parentTransform = null;
		}

		// Turns the forward axis (z) toward the target, keeping the up axis upright.
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			float yaw = MathF.Atan2(d.x, d.z) / 2;
			float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / 2;
			rotation = new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch),
				-MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}
	}
}
