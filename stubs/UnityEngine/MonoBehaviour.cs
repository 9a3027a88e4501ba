// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool enableCalled;

		internal void EngineAwake()
		{
			if (awoken)
				return;
			awoken = true;
			Engine.SendMessage(this, "Awake");
		}

		internal override void OnEngineEnable()
		{
			if (enableCalled || !awoken)
				return;
			enableCalled = true;
			Engine.SendMessage(this, "OnEnable");
		}

		internal override void OnEngineDisable()
		{
			if (!enableCalled)
				return;
			enableCalled = false;
			Engine.SendMessage(this, "OnDisable");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!gameObject.IsLive || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this && co.root == routine)
					co.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this)
					co.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			// A name with no such method is skipped silently when due; Unity logs an error for it.
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
		}
	}
}
