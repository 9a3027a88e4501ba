// Stand-in for OneSignal 2.x (see README), a push service: it initialises and gives this install an id; no notification ever arrives.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationReceived(OSNotification notification);

	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public delegate void IdsAvailableCallback(string playerID, string pushToken);

	public enum OSInFocusDisplayOption
	{
		None,
		InAppAlert
	}

	public class UnityBuilder
	{
		public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
		{
			return this;
		}

		public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
		{
			return this;
		}

		public void EndInit()
		{
		}
	}

	const string PlayerIdKey = "OneSignalPlayerId";

	public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

	public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
	{
		return new UnityBuilder();
	}

	public static void ClearOneSignalNotifications()
	{
	}

	/// <summary>
	/// Calls back at once with this install's player id (made once, then kept in
	/// PlayerPrefs) and no push token.
	/// </summary>
	public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
	{
		if (!PlayerPrefs.HasKey(PlayerIdKey))
			PlayerPrefs.SetString(PlayerIdKey, Guid.NewGuid().ToString());
		inIdsAvailableDelegate(PlayerPrefs.GetString(PlayerIdKey), null);
	}
}

public class OSNotification
{
	public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
	public Dictionary<string, object> additionalData;
}

public class OSNotificationOpenedResult
{
	public OSNotification notification;
}
