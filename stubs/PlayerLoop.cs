// Stand-in for the Unity engine: the player loop. This is the host's part, not an engine API: the
// example and the tests call it to run frames, press keys, make prefabs and read the log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		struct Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public double due;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static double time;

		/// <summary>Every line that Debug.Log wrote since the last Reset.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool HasQuit { get; internal set; }

		/// <summary>A new launch: the scene emptied, game time at 0, PlayerPrefs read anew from its file.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) Object.Destroy(root);
			invocations.Clear();
			keys.Clear();
			nextKeys.Clear();
			time = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			HasQuit = false;
			Log.Clear();
			PlayerPrefs.Reload();
			AudioListener.volume = 1;
		}

		/// <summary>Takes an object out of the running scene: a prefab neither starts nor updates, and Find does not see it.</summary>
		public static GameObject Prefab(GameObject gameObject)
		{
			roots.Remove(gameObject);
			return gameObject;
		}

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			nextKeys.Add(key);
		}

		/// <summary>
		/// One frame: Start once for each active, enabled script that has not started, then Update on
		/// each, then the Invokes that fall due; game time moves by the frame's length.
		/// </summary>
		public static void RunFrame(float seconds)
		{
			time += seconds;
			Time.time = (float)time;
			Time.deltaTime = seconds;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (Component component in SceneComponents())
				if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
			foreach (MonoBehaviour behaviour in behaviours)
				if (IsRunning(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (IsRunning(behaviour) && behaviour.started) Call(behaviour, "Update", null);

			for (int next = NextDue(); next >= 0; next = NextDue())
			{
				Invocation invocation = invocations[next];
				invocations.RemoveAt(next);
				if (invocation.target != null) Call(invocation.target, invocation.methodName, null);
			}
			keys.Clear();
		}

		/// <summary>Frames of the given length until that much game time has passed or the game quits.</summary>
		public static void Run(float seconds, float frame = 0.02f)
		{
			for (double end = time + seconds - 1e-6; time < end && !HasQuit;) RunFrame(frame);
		}

		static bool IsRunning(MonoBehaviour behaviour)
		{
			return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static int NextDue()
		{
			int next = -1;
			for (int i = 0; i < invocations.Count; i++)
				if (invocations[i].due <= time + 1e-6 && (next < 0 || invocations[i].due < invocations[next].due)) next = i;
			return next;
		}

		internal static void Schedule(MonoBehaviour target, string methodName, float delay)
		{
			invocations.Add(new Invocation { target = target, methodName = methodName, due = time + delay });
		}

		internal static void Unschedule(MonoBehaviour target, string methodName)
		{
			invocations.RemoveAll(invocation => invocation.target == target && invocation.methodName == methodName);
		}

		internal static IEnumerable<Component> SceneComponents()
		{
			Stack<GameObject> open = new Stack<GameObject>();
			for (int i = roots.Count - 1; i >= 0; i--) open.Push(roots[i]);
			while (open.Count > 0)
			{
				GameObject gameObject = open.Pop();
				foreach (Component component in gameObject.components.ToArray()) yield return component;
				for (int i = gameObject.transform.children.Count - 1; i >= 0; i--) open.Push(gameObject.transform.children[i].gameObject);
			}
		}

		/// <summary>Calls a method by name, private ones and a base class's too; nothing where there is none.</summary>
		internal static void Call(object target, string methodName, object value)
		{
			MethodInfo method = FindMethod(target.GetType(), methodName);
			if (method == null) return;
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		static MethodInfo FindMethod(Type type, string methodName)
		{
			if (methods.TryGetValue((type, methodName), out MethodInfo found)) return found;
			for (Type declaring = type; declaring != null && found == null; declaring = declaring.BaseType)
				foreach (MethodInfo method in declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (method.Name == methodName && method.GetParameters().Length <= 1)
					{
						found = method;
						break;
					}
			methods[(type, methodName)] = found;
			return found;
		}
	}
}
