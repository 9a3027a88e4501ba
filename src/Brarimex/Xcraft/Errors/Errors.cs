/*
 * Defines fixed error values, each pairing an ErrorType with a readable message. They are kept as
 * static readonly instances so that every caller reports the same shared object.
 */
using System;

namespace BRARIMEX.Xcraft.Errors
{
	public class Errors
	{
		public Errors()
		{
		}

		public static readonly ErrorPair errUnknownError =
			new ErrorPair(ErrorType.UNKNOWN_ERROR, "Unknown error.");

		public static readonly ErrorPair errNoConnection =
			new ErrorPair(ErrorType.CONNECTION_NO_CONNECTION, "No connection to internet. Check wifi?");

		public static readonly ErrorPair errConnectionNoMoney =
			new ErrorPair(ErrorType.CONNECTION_NO_MONEY, "Player has not enough money.");
	}

	[Serializable]
	public class ErrorPair
	{
		public ErrorType errorType;
		public string errorMessage;

		public ErrorPair(ErrorType errorType, string errorMessage)
		{
			this.errorType = errorType;
			this.errorMessage = errorMessage;
		}

		/// <summary>
		/// The result is the type, a colon, then the message, for example "CONNECTION_NO_MONEY :
		/// Player has not enough money."
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} : {1}", errorType, errorMessage);
		}
	}
}
