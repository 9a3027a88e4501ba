/*
 * Current UTC time as whole seconds since the Unix epoch.
 */
using System;

namespace QuaroVio
{
	public static class Util
	{
		public static int now()
		{
			DateTime epoch= new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return (int)(DateTime.UtcNow - epoch).TotalSeconds;
		}
	}
}
