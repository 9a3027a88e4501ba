/*
 * Runs queued UI actions one at a time: on each Update, when the queue is enabled and no element
 * is in use, the element with the highest enum value is marked in use and its action invoked. It
 * stays in use until RemoveElement drops it, which frees the queue for the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class UIQueue : Singleton<UIQueue>
{
	public bool IsEnabled { get { return isEnabled; } set { isEnabled = value; } }
	public bool QueueActive { get { return IsEnabled && queueElementInUse == UIQueueElementType.NONE; } }

	private Dictionary<UIQueueElementType, Action> queueElements;
	private bool isEnabled;
	private UIQueueElementType queueElementInUse;

	public void Init()
	{
		isEnabled = false;
		queueElements = new Dictionary<UIQueueElementType, Action>();
	}

	public void AddElement(UIQueueElementType type, Action onElementDequeued)
	{
		// Adding a type again replaces its action.
		queueElements[type] = onElementDequeued;
	}

	public void RemoveElement(UIQueueElementType type)
	{
		queueElements.Remove(type);
		if (queueElementInUse == type)
			queueElementInUse = UIQueueElementType.NONE;
	}

	public void Update()
	{
		if (QueueActive && queueElements.Count > 0)
		{
			queueElementInUse = GetTopMostQueueElement();
			queueElements[queueElementInUse].Invoke();
		}
	}

	private UIQueueElementType GetTopMostQueueElement()
	{
		// get the highest one
		return queueElements.Keys.OrderByDescending(type => type).First();
	}
}
