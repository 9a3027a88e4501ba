/*
 * Scene component that exposes itself through a static instance while enabled, applies its stored
 * render settings on enable and switches fog off on disable. In the editor, two inspector toggles
 * copy the current render settings into the component or apply them back. SetWind maps a wind
 * strength onto global shader parameters for trees and bushes.
 */
using UnityEngine;

namespace Gameplay
{
	public class Scenery : MonoBehaviour
	{
		public static Scenery instance;

		public PlayerOpponentPosition positions;
		
		public bool               copyRenderSettings;
		public bool               applyRenderSettings;
		public MoveRenderSettings renderSettings;

		private void OnValidate()
		{
			// Each toggle resets itself, so one tick in the inspector triggers one copy or apply.
			if (copyRenderSettings)
			{
				copyRenderSettings = false;
				renderSettings     = renderSettings.FromCurrentRenderSettings();
			}

			if (applyRenderSettings)
			{
				applyRenderSettings = false;
				renderSettings.ApplyToCurrentRenderSettings();
			}
		}

		public void OnEnable()
		{
			instance = this;
			if (renderSettings != null)
			{
				renderSettings.ApplyToCurrentRenderSettings();
			}
		}

		public void OnDisable()
		{
			// Clears instance without checking that it still points to this component.
			RenderSettings.fog = false;
			instance           = null;
		}

		public void SetWind(float wind)
		{
			wind = Mathf.Abs(wind);
			
			// The sign is dropped first, so -4 and 4 behave the same: speed 20 (clamped to
			// 0.4..50), sway max 4/30 ≈ 0.133 clamped to 0.1, and tree sway speed 0.2.
			float windSpeed = Mathf.Clamp(wind * 5f, 0.4f, 50f);
			float windSwayMax = Mathf.Clamp(wind / 30f, 0.01f, 0.1f);
			
			Shader.SetGlobalFloat("_TreeSwaySpeed", windSpeed/100);
			Shader.SetGlobalFloat("_TreeLeavesWiggle", wind);
			
			Shader.SetGlobalFloat("_TreeWindSpeed", windSpeed);
			Shader.SetGlobalFloat("_TreeWindSwayMax", windSwayMax);
			
			Shader.SetGlobalFloat("_BushWindSpeed", windSpeed);
			Shader.SetGlobalFloat("_BushWindSwayMax", windSwayMax);
		}
	}

	[System.Serializable]
	public class PlayerOpponentPosition
	{
		public Transform playerPosition;
		public Transform opponentPosition;
	}
}
