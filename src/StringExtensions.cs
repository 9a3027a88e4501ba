/// <summary>
/// An extension that is true only for a string that is non-null and non-empty.
/// </summary>
public static class StringExtensions
{
    public static bool IsNOTNullOrEmpty(this string value)
    {
        return !string.IsNullOrEmpty(value);
    }
}
