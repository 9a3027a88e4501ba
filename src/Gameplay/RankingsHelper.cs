/*
 * Converts times in seconds to integer ranking scores in thousandths of a second and back, and
 * formats seconds as mm:ss.
 */
using UnityEngine;

namespace Gameplay
{
	public static class RankingsHelper
	{
		public const float TIME_DIVIDER = 1000f;

		/// <summary>
		/// Floors, so 12.3456 s becomes 12345; FloorToInt returns an int, so the value is bounded
		/// by int range before it widens to long.
		/// </summary>
		public static long TimeToScore(float time)
		{
			return Mathf.FloorToInt(time * TIME_DIVIDER);
		}

		public static float ScoreToTime(long score)
		{
			return score / TIME_DIVIDER;
		}

		/// <summary>
		/// For example, 125.7 floors to 125, giving 2 minutes and 5 seconds, shown as "02:05";
		/// minutes are not wrapped at 60.
		/// </summary>
		public static string FormatTime(float time)
		{
			var floorToInt = Mathf.FloorToInt(time);
			var minutes    = floorToInt / 60;
			if (floorToInt >= 60)
				floorToInt %= 60;


			return minutes.ToString("00") + ":" + floorToInt.ToString("00");
		}
	}
}
