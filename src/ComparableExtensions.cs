/*
 * Range checks for any IComparable<T> value: the inclusive form accepts both bounds, while the
 * exclusive form accepts the lower bound but not the upper.
 */
using System;

public static class ComparableExtensions
{
    public static bool IsBetweenInclusive<T>(this T actual, T lower, T upper)
    where T : IComparable<T>
    {
        return actual.CompareTo(lower) >= 0 && actual.CompareTo(upper) <= 0;
    }

    public static bool IsBetweenExclusive<T>(this T actual, T lower, T upper)
        where T : IComparable<T>
    {
        return actual.CompareTo(lower) >= 0 && actual.CompareTo(upper) < 0;
    }
}
