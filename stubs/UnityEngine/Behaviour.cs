// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (gameObject != null && gameObject.IsLive && gameObject.activeInHierarchy)
				{
					if (value)
						OnEngineEnable();
					else
						OnEngineDisable();
				}
			}
		}

		internal bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
	}
}
