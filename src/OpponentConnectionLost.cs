/*
 * While active, watches RoomInfoResponse messages and shows a popup naming the opponent when the
 * room holds fewer than two players, hiding it otherwise. UpdateTimer writes a countdown into the
 * popup and hides it at zero.
 */
using UnityEngine;
using Com.Dorvoro.Roommultiplayer.Messages;

public class OpponentConnectionLost : Singleton<OpponentConnectionLost>
{
	private OpponentConnectionLostPopup popup;

	private string opponentName;

	private bool isActive;

	public void Activate(string opponentName)
	{
		// The guard keeps the callback from registering twice; the opponent name is kept from the
		// first activation until Deactivate.
		if (!isActive)
		{
			isActive = true;

			ConnectionHandler.Get.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfo, this);
			this.opponentName = opponentName;
		}
	}

	void OnRoomInfo(RoomInfoResponse msg)
	{
		if (msg.Players.Count < 2)
		{
			ShowPopup(opponentName);
		}
		else
		{
			HidePopup();
		}
	}

	public void Deactivate()
	{
		isActive = false;

		// Removes every callback registered with this instance as owner.
		ConnectionHandler.Get.UnregisterAllCallbacks(this);

		HidePopup();
	}

	public void ShowPopup(string playerName)
	{
		if (popup == null)
		{
			popup = Singleton<PrefabManager>.Get.CreatePrefab<OpponentConnectionLostPopup>();
			popup.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
		}

		popup.playerName.text = playerName;
	}

	public void UpdateTimer(int remainingSeconds)
	{
		if (popup == null)
		{
			return;
		}

		if (remainingSeconds == 0)
		{
			HidePopup();
		}
		else
		{
			popup.counter.text = remainingSeconds.ToString() + "s";
		}
	}

	public void HidePopup()
	{
		if (popup == null)
		{
			return;
		}

		Object.Destroy(popup.gameObject);
		popup = null;
	}
}
