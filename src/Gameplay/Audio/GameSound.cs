namespace Gameplay.Audio
{
    /// <summary>
    /// The value is the index of the clip in EnumToClip.pairs, so new values go at the end.
    /// </summary>
    public enum GameSound
    {
        HIT_DIRT,
        HIT_WATER,
        HIT_STONE,
        HIT_WOOD,
        HIT_FLESH
    }
}
