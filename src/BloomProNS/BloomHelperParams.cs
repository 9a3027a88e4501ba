/*
 * Plain serializable settings for a bloom effect: quality level plus threshold, intensity and
 * softness, limited by inspector ranges.
 */
using System;
using UnityEngine;

namespace BloomProNS
{
	[Serializable]
	public class BloomHelperParams
	{
		public EffectsQuality Quality;

		[Range(0,0.99f)]	
		public float BloomThreshold = 0.8f;						

		[Range(0,3)]	
		public float BloomIntensity = 1.5f;						

		[Range(0.01f,3)]
		public float BloomSoftness = 0.5f;
	}
}
