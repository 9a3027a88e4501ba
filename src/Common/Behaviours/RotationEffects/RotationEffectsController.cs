/*
 * Stores rotation modifiers keyed by an int order, with a local-rotation flag fixed at
 * construction.
 */
using System.Collections.Generic;

namespace Common.Behaviours.RotationEffects
{
    /// <summary>
    /// Holds rotation modifiers by their order.
    /// </summary>
    public class RotationEffectsController
    {
        private readonly bool localRotation;
        /// <summary>
        /// The SortedList keeps the modifiers in ascending order of their key.
        /// </summary>
        private readonly SortedList<int, LerpRotationEffect> modifiers = new SortedList<int, LerpRotationEffect>();

        public RotationEffectsController(bool localRotation)
        {
            this.localRotation = localRotation;
        }

        public void AddModifier(int order, LerpRotationEffect modifier)
        {
            // An order already in use gets the new modifier in place of the old one, with no
            // exception.
            modifiers[order] = modifier;
        }
    }
}
