using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;

/// <summary>
/// Keeps the player's powerplay charges and runs the powerplays used in a match. A model's id picks
/// its effect: 1 freeze, 2 tranquilizer, 3 electric eel, 4 speed, 5 jolly roger. A harmful
/// powerplay acts on the side that did not use it, a helpful one on the side that did.
/// </summary>
public class PowerplayManager : MonoBehaviour
{
	public const int FREEZE = 1;
	public const int TRANQUILIZER = 2;
	public const int ELECTRIC_EEL = 3;
	public const int SPEED = 4;
	public const int JOLLY_ROGER = 5;

	/// <summary>
	/// Seconds a timed powerplay lasts; its button's bar fills over that time.
	/// </summary>
	public float duration = 5f;

	private Dictionary<int, PowerplayUpdate.Types.PowerplayCharge> charges = new Dictionary<int, PowerplayUpdate.Types.PowerplayCharge>();

	public void RegisterResponseCallback()
	{
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<PowerplayUpdate>(Init, this)
			.RegisterResponseCallback<OpponentUsedPowerplay>(OnOpponentUsedPowerplay, this);
	}

	public void Init(PowerplayUpdate msg)
	{
		charges = msg.Charges.ToDictionary(c => c.PowerplayId);
	}

	public int GetChargesNum(int id)
	{
		PowerplayUpdate.Types.PowerplayCharge charge;
		return charges.TryGetValue(id, out charge) ? charge.Charges : 0;
	}

	/// <summary>
	/// True once the player has seen the powerplay's info popup.
	/// </summary>
	public bool IsFirstTap(int id)
	{
		PowerplayUpdate.Types.PowerplayCharge charge;
		return charges.TryGetValue(id, out charge) && charge.IsFirstTap;
	}

	public void SetFirstTap(int id)
	{
		if (!charges.ContainsKey(id))
		{
			charges[id] = new PowerplayUpdate.Types.PowerplayCharge { PowerplayId = id };
		}
		charges[id].IsFirstTap = true;
	}

	public void OnUsePoweplay(PowerplayModel model, PowerplayButton button)
	{
		Singleton<ConnectionHandler>.Get.SendNotification(new PowerplayUse { PlayerId = Singleton<Player>.Get.playerID, PowerplayId = model.id }, true);
		Use(model, button, !model.isHarmful);
	}

	private void OnOpponentUsedPowerplay(OpponentUsedPowerplay msg)
	{
		GameHudWindow hud = GlobalManager.instance.GameHUD;
		PowerplayButton button = hud == null ? null : hud.enemyPowerplayButtons.Find(b => b.model.id == msg.PowerplayId);
		if (button != null)
		{
			button.OnEnemyPowerplay();
			Use(button.model, button, button.model.isHarmful);
		}
	}

	/// <summary>
	/// Jolly roger waits for Minigame to end it; the others end when their time is up.
	/// </summary>
	private void Use(PowerplayModel model, PowerplayButton button, bool onMe)
	{
		if (model.id == JOLLY_ROGER)
		{
			if (onMe)
			{
				Singleton<JollyRogerPowerplay>.Get.Begin(button);
			}
			return;
		}
		StartCoroutine(RunPowerplay(model, button, onMe));
	}

	private IEnumerator RunPowerplay(PowerplayModel model, PowerplayButton button, bool onMe)
	{
		SetActive(model, onMe, true);
		yield return button.PowerplayCounter(duration);
		SetActive(model, onMe, false);
		button.HideButton();
	}

	/// <summary>
	/// Only freeze has a local effect on the opponent; the others change the player's own reeling.
	/// </summary>
	private void SetActive(PowerplayModel model, bool onMe, bool active)
	{
		if (model.id == FREEZE)
		{
			if (onMe)
				Singleton<FreezePowerplay>.Get.isFreezed = active;
			else
				Singleton<FreezePowerplay>.Get.isEnemyFreezed = active;
		}
		if (!onMe)
		{
			return;
		}
		switch (model.id)
		{
			case TRANQUILIZER:
				Singleton<TranquilizerPowerplay>.Get.tranquilizerActive = active;
				break;
			case ELECTRIC_EEL:
				if (active)
					Singleton<ElectricEelPowerplay>.Get.Begin(model);
				else
					Singleton<ElectricEelPowerplay>.Get.End();
				break;
			case SPEED:
				Singleton<SpeedPowerplay>.Get.speedReelingModifier = active ? model.parameter : 1f;
				break;
		}
	}

	public void EndAllPowerplays()
	{
		StopAllCoroutines();
		Singleton<FreezePowerplay>.Get.isFreezed = false;
		Singleton<FreezePowerplay>.Get.isEnemyFreezed = false;
		Singleton<TranquilizerPowerplay>.Get.tranquilizerActive = false;
		Singleton<ElectricEelPowerplay>.Get.End();
		Singleton<SpeedPowerplay>.Get.speedReelingModifier = 1f;
		Singleton<JollyRogerPowerplay>.Get.OnPowerplayEnd();
	}
}
