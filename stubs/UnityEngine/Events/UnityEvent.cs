// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<System.Delegate> calls = new List<System.Delegate>();
		// The calls a prefab wires in the inspector (target and method name): a copy made by
		// Instantiate calls the copied target.
		[SerializeField]
		internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

		public void RemoveAllListeners()
		{
			calls.Clear();
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			calls.Remove(call);
		}

		public void Invoke()
		{
			foreach (PersistentCall call in persistentCalls.ToArray())
				Engine.SendMessage((Component)call.target, call.methodName);
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray())
				call(arg0);
		}
	}

	[System.Serializable]
	internal class PersistentCall
	{
		public Object target;
		public string methodName;
	}
}
