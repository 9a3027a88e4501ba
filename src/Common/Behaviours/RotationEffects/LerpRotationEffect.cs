using System;

namespace Common.Behaviours.RotationEffects
{
    /// <summary>
    /// A rotation modifier that eases toward its target; the camera holds it as an inspector value.
    /// </summary>
    [Serializable]
    public class LerpRotationEffect
    {
    }
}
