/*
 * Three error kinds; UNKNOWN_ERROR, listed first, is the enum's default.
 */
namespace BRARIMEX.Xcraft.Errors
{
	public enum ErrorType
	{
		UNKNOWN_ERROR,
		CONNECTION_NO_CONNECTION,
		CONNECTION_NO_MONEY,
	}
}
