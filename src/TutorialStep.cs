/// <summary>
/// The steps in the order they happen; sent to the server by name and by value as the step order.
/// </summary>
public enum TutorialStep
{
    PRE_PULL,
    STARTED_AIMING,
    START_REELING,
    FIRST_TAP,
    FINISH_TUTORIAL
}
