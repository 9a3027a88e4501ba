// Stand-in for the cross-promotion library (see README), an ad-like service: there is nothing to promote, so it never shows an icon.
using UnityEngine;

namespace QuaroVio.Crosspromo
{
	public class CrosspromoController : MonoBehaviour
	{
		static CrosspromoController instance;

		/// <summary>
		/// The controller in the scene (found again after it was destroyed), or null.
		/// </summary>
		public static CrosspromoController get
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<CrosspromoController>();
				return instance;
			}
		}

		/// <summary>
		/// Would place the promotion icon at a normalized position on the canvas; no promotion is
		/// ever available, so nothing is shown.
		/// </summary>
		public void TryToShowIcon(Canvas canvas, Vector2 percentPosOnScreen)
		{
		}

		/// <summary>
		/// Removes the icon shown, if any; none ever is.
		/// </summary>
		public void DisposeRunningInstance()
		{
		}
	}
}
