/*
 * Vibrates an Android device through the system vibrator service, which is fetched once from the
 * current activity when the class is first used.
 */
using UnityEngine;

#pragma warning disable 4014

class VibrationController
{
    /// <summary>
    /// Vibration is on unless this PlayerPrefs int holds something other than 1; an unset key reads
    /// as 1.
    /// </summary>
    public const string vibrationsEnabledPlayerPrefsKey = "vibrations_enabled";

    static VibrationController()
    {
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Vibrator = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getSystemService", "vibrator");
        if (Application.isEditor) Handheld.Vibrate();
    }

    static readonly AndroidJavaObject Vibrator;

	// Vibrationator
	public static void Vibrate(long milliseconds)
	{
		if (PlayerPrefs.GetInt(vibrationsEnabledPlayerPrefsKey, 1) == 1)
			Vibrator.Call("vibrate", milliseconds);
	}

	/// <summary>
	/// The pattern alternates off and on durations in milliseconds; repeat is the index to loop
	/// from, or -1 to play once.
	/// </summary>
	public static void Vibrate(long[] pattern, int repeat)
	{
		if (PlayerPrefs.GetInt(vibrationsEnabledPlayerPrefsKey, 1) == 1)
			Vibrator.Call("vibrate", pattern, repeat);
	}
}
