/*
 * Key for datapile id, e.g. 3 → "stats.datapile.3".
 */
namespace QuaroVio
{
	public static class DatapileUtil
	{
		public static string key(int id)
		{
			return "stats.datapile." + id;
		}
	}
}
