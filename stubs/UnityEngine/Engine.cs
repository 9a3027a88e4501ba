// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The player loop: the start calls RunFrame once per frame.
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Animator> animators = new List<Animator>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		// A blank Graphic is a Text, the commonest one (an input field's placeholder, a label).
		static readonly Dictionary<Type, Type> concreteTypes = new Dictionary<Type, Type> { { typeof(UI.Graphic), typeof(UI.Text) } };
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastReal;
		static float fixedTime;
		internal static int frameCount;

		public static bool developmentBuild { get; set; }
		public static string persistentDataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }

		public static void RegisterScene(string name, Action builder)
		{
			SceneManagement.SceneManager.builders[name] = builder;
		}

		/// <summary>
		/// Wires a call on a component as a prefab's inspector does (a persistent listener).
		/// </summary>
		public static void AddPersistentListener(Events.UnityEvent e, Events.UnityAction call)
		{
			e.persistentCalls.Add(new Events.PersistentCall { target = (Object)call.Target, methodName = call.Method.Name });
		}

		/// <summary>
		/// Prefab data of a missing animation: the functions that the clip of a state (a trigger,
		/// parameter or Play name) calls by its events, in place of OnEvent and OnSecondEvent.
		/// </summary>
		public static void SetClipEvents(Animator animator, string state, params string[] functions)
		{
			animator.clips = animator.clips.Concat(new[] { new Animator.Clip { state = Animator.StringToHash(state), events = functions } }).ToArray();
		}

		/// <summary>
		/// The class that a blank of an abstract type gets, where the prefabs all use one.
		/// </summary>
		public static void SetConcreteType(Type type, Type concrete)
		{
			concreteTypes[type] = concrete;
		}

		public static GameObject CreatePlaceholder(string name)
		{
			return Placeholders.Create(name);
		}

		public static void RunFrame(float step = -1)
		{
			double now = clock.Elapsed.TotalSeconds;
			float dt = step >= 0 ? step : (float)(now - lastReal);
			lastReal = now;
			frameCount++;
			Time.Advance(dt);
			SceneManagement.SceneManager.LoadPending();
			foreach (MonoBehaviour b in Runnable(false))
			{
				if (b.started || !b.isActiveAndEnabled)
					continue;
				b.started = true;
				IEnumerator routine = SendMessage(b, "Start") as IEnumerator;
				if (routine != null)
					b.StartCoroutine(routine);
			}
			float deltaTime = Time.deltaTime;
			fixedTime += deltaTime;
			// At most 20 fixed steps run per frame, and any time left over carries on to the next
			// frame; Unity instead limits catch-up through Time.maximumDeltaTime.
			for (int i = 0; Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime && i < 20; i++)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				fixedTime -= Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Runnable(true))
					if (b.isActiveAndEnabled)
						SendMessage(b, "FixedUpdate");
				ResumeCoroutines(co => co.wait is WaitForFixedUpdate);
			}
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Runnable(true))
				if (b.isActiveAndEnabled)
					SendMessage(b, "Update");
			foreach (Invocation inv in invokes.ToArray())
			{
				if (Object.IsNull(inv.owner))
					invokes.Remove(inv);
				else if (Time.time >= inv.due)
				{
					invokes.Remove(inv);
					SendMessage(inv.owner, inv.method);
				}
			}
			ResumeCoroutines(IsReady);
			foreach (Animator a in animators.ToArray())
				a.Tick(Time.deltaTime);
			foreach (MonoBehaviour b in Runnable(true))
				if (b.isActiveAndEnabled)
					SendMessage(b, "LateUpdate");
			ResumeCoroutines(co => co.wait is WaitForEndOfFrame);
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
				if (d.Value <= Time.time)
				{
					pendingDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			animators.Clear();
			pendingDestroys.Clear();
			Resources.cache.Clear();
			SceneManagement.SceneManager.Clear();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Runnable(false))
				SendMessage(b, "OnApplicationQuit");
		}

		static IEnumerable<MonoBehaviour> Runnable(bool started)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.IsLive && (!started || b.started))
					yield return b;
		}

		static bool IsReady(Coroutine co)
		{
			if (co.wait is WaitForEndOfFrame || co.wait is WaitForFixedUpdate)
				return false;
			if (co.wait is Coroutine)
				return ((Coroutine)co.wait).done;
			if (co.wait is AsyncOperation)
				return ((AsyncOperation)co.wait).isDone;
			if (co.wait is WaitForSeconds)
				return Time.time >= co.waitUntil;
			return frameCount > co.waitFrame;
		}

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			coroutines.RemoveAll(co => co.done);
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && ready(co))
					Step(co);
		}

		internal static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (Object.IsNull(co.owner))
				{
					co.done = true;
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
						co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.wait = y;
				co.waitFrame = frameCount;
				if (y is WaitForSeconds)
					co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			string key = type.FullName + ":" + name + ":" + paramCount;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethodDefinition);
			methods[key] = m;
			return m;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static object SendMessage(Component target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			return m == null ? null : Invoke(target, m, args.Length == 0 ? null : args);
		}

		internal static Type ConcreteType(Type type)
		{
			Type t;
			if (concreteTypes.TryGetValue(type, out t))
				return t;
			if (!type.IsAbstract && !type.IsInterface)
				t = type;
			else if (!type.IsInterface && typeof(Component).IsAssignableFrom(type))
				t = type.Assembly.GetTypes().Where(x => type.IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters).OrderBy(x => x.FullName).FirstOrDefault();
			concreteTypes[type] = t;
			return t;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c))
						yield return c;
			}
		}

		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				mb.EngineAwake();
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy)
				b.OnEngineEnable();
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed)
					continue;
				if (active)
					Activate(c);
				else
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.enabled)
						b.OnEngineDisable();
					foreach (Coroutine co in coroutines)
						if (co.owner == c)
							co.done = true;
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, active);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.IsLive && go.activeInHierarchy)
					ActivationChanged(go, false);
				DestroyTree(go);
				if (go.transform.parentTransform != null)
					go.transform.parentTransform.children.Remove(go.transform);
				return;
			}
			Component c = obj as Component;
			if (c == null)
			{
				obj.destroyed = true;
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && c.gameObject.IsLive && c.gameObject.activeInHierarchy)
				b.OnEngineDisable();
			DestroyComponent(c);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
				DestroyComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
				SendMessage(mb, "OnDestroy");
			if (mb != null)
				behaviours.Remove(mb);
			animators.Remove(c as Animator);
			invokes.RemoveAll(i => i.owner == c);
			foreach (Coroutine co in coroutines)
				if (co.owner == c)
					co.done = true;
			if (!(c is Transform))
				c.gameObject.components.Remove(c);
			c.destroyed = true;
		}
	}
}
