// Stand-in for BloomPro (see README): the quality setting that the game's BloomHelperParams holds.
namespace BloomProNS
{
	public enum EffectsQuality
	{
		High,
		Normal,
		Fast
	}
}
