// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool activeSelfValue = true;
		internal bool placeholder;
		internal bool isAsset;
		internal string sceneName;

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			tag = "Untagged";
			Transform t = rect ? new RectTransform() : new Transform();
			t.gameObject = this;
			transform = t;
			components.Add(t);
			sceneName = SceneManagement.SceneManager.currentSceneName;
			Engine.objects.Add(this);
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; }
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsLive { get { return !destroyed && !isAsset; } }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// Only a renderer is added; Unity also adds a mesh filter and a collider.
			go.AddComponent<MeshRenderer>();
			return go;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (IsLive && before != activeInHierarchy)
				Engine.ActivationChanged(this, !before);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform))
					transform.ReplaceWith(new RectTransform());
				return transform;
			}
			// Only the first type of each RequireComponent is added; Unity also adds the second
			// and third.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (Engine.ConcreteType(req.m_Type0) != null && GetComponent(req.m_Type0) == null)
					AddComponent(Engine.ConcreteType(req.m_Type0));
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Engine.behaviours.Add(mb);
				if (placeholder)
					Placeholders.Fill(mb);
			}
			if (IsLive && activeInHierarchy)
				Engine.Activate(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			// A placeholder makes a missing component on demand; Unity returns null.
			return placeholder ? AddPlaceholderComponent(type) : null;
		}

		internal Component AddPlaceholderComponent(Type type)
		{
			Type t = Engine.ConcreteType(type);
			return t == null ? null : AddComponent(t);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list, true);
			if (list.Count > 0)
				return list[0];
			// Here too a placeholder makes the component where Unity gives null.
			return placeholder ? (T)(object)AddPlaceholderComponent(typeof(T)) : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transform, includeInactive, list, false);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> list, bool first)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.gameObject.components)
				if (c is T)
				{
					list.Add((T)(object)c);
					if (first)
						return;
				}
			foreach (Transform child in t.children.ToArray())
			{
				Collect(child, includeInactive, list, first);
				if (first && list.Count > 0)
					return;
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components)
					if (c is T)
						return (T)(object)c;
			return default(T);
		}

		internal void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, 1) ?? Engine.FindMethod(c.GetType(), methodName, 0);
				if (m == null)
					continue;
				found = true;
				Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy)
					continue;
				if (name.IndexOf('/') < 0 ? go.name == name : PathMatches(go.transform, name))
					return go;
			}
			return null;
		}

		static bool PathMatches(Transform t, string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i])
					return false;
			return !rooted || t == null;
		}
	}

	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube,
		Plane,
		Quad
	}
}
