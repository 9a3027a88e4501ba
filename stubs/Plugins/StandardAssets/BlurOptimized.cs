// Stand-in for the Standard Assets image effect BlurOptimized (see README): the engine stand-in renders nothing, so it only checks its shader.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
		public Shader blurShader;

		/// <summary>
		/// Without a shader the effect turns itself off, as the original does.
		/// </summary>
		public bool CheckResources()
		{
			if (blurShader == null)
			{
				Debug.Log("Missing shader in " + ToString());
				enabled = false;
			}
			return true;
		}
	}
}
