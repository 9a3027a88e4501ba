using UnityEngine;

/// <summary>
/// Electric eel, used on the player by the opponent: the pull button jumps about before the bite,
/// and while reeling the fish's aggression follows the model's electric eel aggression curve.
/// </summary>
public class ElectricEelPowerplay : Singleton<ElectricEelPowerplay>
{
	public bool isElectricEel;
	public bool electricEelAggressionModifierEnabled;

	private PowerplayModel model;
	private float startTime;

	public PowerplayModel GetModel
	{
		get { return model; }
	}

	private FishAggression Curve
	{
		get { return Singleton<Model>.Get.GetFishAggression(Singleton<Model>.Get.electricEelAggressionCurve); }
	}

	/// <summary>
	/// Tap multiplier of the eel's curve, used in place of the fish's own.
	/// </summary>
	public float AggressionIncreaseMultiplier
	{
		get { return Curve.aggressionIncreaseMultiplier; }
	}

	/// <summary>
	/// Aggression drained per second: the eel's curve at the time since the eel struck, repeated.
	/// </summary>
	public float GetAggression()
	{
		return Curve.curve.Evaluate((Time.time - startTime) % Curve.CurveLength);
	}

	public void Begin(PowerplayModel model)
	{
		this.model = model;
		startTime = Time.time;
		isElectricEel = true;
		electricEelAggressionModifierEnabled = true;
		SoundManager.instance.PlaySingle(SoundManager.instance.electricEel);
	}

	/// <summary>
	/// Puts the pull button back where the eel found it.
	/// </summary>
	public void End()
	{
		if (isElectricEel && GlobalManager.instance.GameHUD != null)
		{
			GlobalManager.instance.GameHUD.ResetPullButtonPosition();
		}
		isElectricEel = false;
		electricEelAggressionModifierEnabled = false;
	}
}
