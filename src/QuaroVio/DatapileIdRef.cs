/*
 * Refers to a row by its index within one transaction.
 */
namespace QuaroVio
{
	public class DatapileIdRef
	{
		private int idx;
		private Datapile datapile;

		public DatapileIdRef(int idx)
		{
			this.idx = idx;
		}

		public int getIdRef()
		{
			return idx;
		}
	}
}
