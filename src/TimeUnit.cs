/// <summary>
/// Seven time units ordered smallest to largest, so their values 0 to 6 grow with size.
/// </summary>
public enum TimeUnit
{
    NANOSECONDS,
    MICROSECONDS,
    MILISECONDS,
    SECONDS,
    MINUTES,
    HOURS,
    DAYS,
}
