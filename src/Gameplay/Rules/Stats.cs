/*
 * Holds the counters and limits of a run. Clear zeroes the counters and sets every limit to its
 * type's maximum, so a limit that is never assigned afterwards stays at the largest value.
 */
namespace Gameplay.Rules
{
	public class Stats
	{
		public float remainingTime;
		public float maxTime;
		public int   remainingAmmo;
		public int   maxAmmo;
		public int   points;
		public int   targetPoints;
		public int   kills;
		public int   targetKills;
		public int   hp;
		public int   remainingTargets;
		public int   targetsForCurrentLevel;
		public bool  killedForbiddenTarget;
		
		/// <summary>
		/// After Clear, both fields hold float.MaxValue, so this gives 0 until maxTime and
		/// remainingTime are set.
		/// </summary>
		public float passedTime => maxTime - remainingTime;

		public void Clear()
		{
			maxTime  = remainingTime = float.MaxValue;
			remainingAmmo                     = maxAmmo     = int.MaxValue;
			points                            = 0;
			targetPoints                      = int.MaxValue;
			kills                             = 0;
			targetKills                       = int.MaxValue;
			hp                                = int.MaxValue;
			remainingTargets                  = 0;
			targetsForCurrentLevel            = 0;
			killedForbiddenTarget             = false;
		}
	}
}
