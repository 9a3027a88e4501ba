/// <summary>
/// Holds two shared string values, AUTH_ID and GDPR_SEEN, as static fields that can be reassigned.
/// </summary>
public class Constants
{
    public Constants()
    {
    }


    public static string AUTH_ID = "AuthID";
    public static string GDPR_SEEN = "GDPR_SEEN";

}
