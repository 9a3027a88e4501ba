/// <summary>
/// Sent to the server by name and by value as the module order.
/// </summary>
public enum TutorialModule
{
    FISHERY
}
