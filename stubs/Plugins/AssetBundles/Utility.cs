// Stand-in for AssetBundleManager (see README): the bundle folder name of the platform the player runs on (the stand-in runs as a desktop player).
using System;

namespace AssetBundles
{
	public static class Utility
	{
		/// <summary>
		/// Null where the original names no bundle platform either (Linux).
		/// </summary>
		public static string GetPlatformName()
		{
			switch (Environment.OSVersion.Platform)
			{
				case PlatformID.Win32NT:
					return "Windows";
				case PlatformID.MacOSX:
					return "OSX";
				default:
					return null;
			}
		}
	}
}
