namespace Gameplay.Items
{
    /// <summary>
    /// Base of the gear assets (bow, arrow, scope); the id range depends on the gear type.
    /// </summary>
    public abstract class GearDefinition : Item
    {
    }
}
