// Stand-in for the Unity engine (UnityEngine namespace): the scene's objects and their components.
// No renderer, no physics, no window: it holds the objects, answers the calls that the scripts make,
// and PlayerLoop (the host's part) runs their scripts as the engine's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Marks a private field that Instantiate copies, as public fields are.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		string mName;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (IsDead(a) && IsDead(b) && (ReferenceEquals(a, null) || ReferenceEquals(b, null)));
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject gameObject)
			{
				gameObject.Kill(gameObject.activeInHierarchy);
				gameObject.transform.Detach();
			}
			else if (obj is Component component)
			{
				component.Kill(component.gameObject.activeInHierarchy);
				component.gameObject.components.Remove(component);
			}
			else obj.destroyed = true;
		}

		/// <summary>The live components of that type on the scene's active objects; prefabs are not in the scene.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (Component component in PlayerLoop.SceneComponents())
				if (type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy) found.Add(component);
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Copies a GameObject prefab with its children and components; fields that point into the
		/// original's hierarchy point into the copy. The copy is live and none of it has started.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component source && !(source is Transform)) CopyFields(source, (Component)pair.Value, map);
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components)
				if (!(component is Transform)) map[component] = copy.AddComponent(component.GetType());
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						field.SetValue(copy, MapValue(field.GetValue(source), map));
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.roots.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Sends OnEnable or OnDisable to its behaviours and its children's where that changes.</summary>
		public void SetActive(bool value)
		{
			if (value == active) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive != activeInHierarchy) SendActivation(value ? "OnEnable" : "OnDisable");
		}

		void SendActivation(string message)
		{
			foreach (Component component in components.ToArray())
				if (component is Behaviour behaviour && behaviour.enabled) PlayerLoop.Call(behaviour, message, null);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active) child.gameObject.SendActivation(message);
		}

		internal void Kill(bool disable)
		{
			disable = disable && active;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill(disable);
			foreach (Component component in components.ToArray()) component.Kill(disable);
			destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>Null where the object has no such component; none is ever made on demand.</summary>
		public T GetComponent<T>()
		{
			foreach (Component component in components)
				if (component is T found) return found;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Calls that method, private ones too, on each of its scripts.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour) PlayerLoop.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal void Kill(bool disable)
		{
			if (this is Behaviour behaviour)
			{
				if (disable && behaviour.enabled) PlayerLoop.Call(this, "OnDisable", null);
				PlayerLoop.Call(this, "OnDestroy", null);
			}
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs that method, private too, once that much game time has passed, if the object is still alive.</summary>
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.Schedule(this, methodName, time);
		}

		/// <summary>Drops this script's pending Invokes of that method.</summary>
		public void CancelInvoke(string methodName)
		{
			PlayerLoop.Unschedule(this, methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Detach();
				mParent = value;
				if (value != null) value.children.Add(this);
				else PlayerLoop.roots.Add(gameObject);
			}
		}

		/// <summary>World position: the local positions added up the parent chain (no rotation or scale in world space here).</summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		/// <summary>The child of that name, or null.</summary>
		public Transform Find(string childName)
		{
			foreach (Transform child in children)
				if (child.name == childName) return child;
			return null;
		}

		internal void Detach()
		{
			if (mParent != null) mParent.children.Remove(this);
			else PlayerLoop.roots.Remove(gameObject);
		}
	}
}
