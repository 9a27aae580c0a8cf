// Stand-in for the Unity engine's player loop, and the host's side of it: the program that plays
// the engine's part builds the scene and prefabs, presses keys and runs the frames through this.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> roots = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		// An object outside the scene: Find, FindObjectOfType and the frames don't see it.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			roots.Remove(prefab);
			return prefab;
		}

		public static void Register(string resourcePath, Object asset)
		{
			Resources.assets[resourcePath] = asset;
		}

		// Sets a field as scene loading does: a public one or one marked [SerializeField].
		public static void SetField(Object target, string field, object value)
		{
			FieldInfo f = target.GetType().GetField(field, Members);
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))
				throw new ArgumentException(field + " is not serialized, so the scene can't set it");
			f.SetValue(target, value);
		}

		// The key counts as pressed during the next frame.
		public static void PressKey(KeyCode key)
		{
			Input.pressed.Add(key);
		}

		// Empties the scene, the registered prefabs and the saved prefs, so that a run starts clean.
		public static void Clear()
		{
			roots.ToList().ForEach(Object.Destroy);
			routines.Clear();
			Resources.assets.Clear();
			PlayerPrefs.ints.Clear();
			Input.pressed.Clear();
			Time.timeScale = 1;
			Time.time = 0;
		}

		// One frame: Start where it is due, Update, then the coroutines whose wait is over.
		public static void Step(float frameLength = 1f / 60)
		{
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(c => c.enabled).ToList();
			foreach (MonoBehaviour c in live.Where(c => !c.started).ToList()) {
				c.started = true;
				if (c)
					Call(c, "Start");
			}
			foreach (MonoBehaviour c in live)
				if (c && c.gameObject.activeInHierarchy)
					Call(c, "Update");
			foreach (var r in routines.Where(r => r.resumeAt <= Time.time).ToList()) {
				routines.Remove(r);
				if (r.owner)
					Resume(r.owner, r.routine);
			}
			Input.pressed.Clear();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add((owner, routine, Time.time + (wait != null ? wait.seconds : 0)));
		}

		// Calls a message such as Awake or Update by name, whether private or public.
		internal static void Call(Component c, string method, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(method, Members);
			if (m != null)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Send(GameObject go, string method)
		{
			foreach (GameObject g in Tree(go, true).ToList())
				foreach (Component c in g.components.ToList())
					Call(c, method);
		}

		internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
		{
			if (activeOnly && !go.activeSelf)
				yield break;
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject, activeOnly))
					yield return g;
		}

		internal static IEnumerable<GameObject> Scene()
		{
			return roots.ToList().SelectMany(r => Tree(r, true));
		}

		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				Component clone = (Component)c.Clone();
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		// Points the copy's references to objects of the copied hierarchy at their copies.
		internal static void Remap(Object o, Dictionary<Object, Object> map)
		{
			Object mapped;
			for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(o);
					if (value is Object u && map.TryGetValue(u, out mapped))
						f.SetValue(o, mapped);
					else if (value is Object[] array) {
						Object[] copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out mapped))
								copy[i] = mapped;
						f.SetValue(o, copy);
					}
				}
		}
	}
}
