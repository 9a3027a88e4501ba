// Stand-in for the cross-promotion library's analytics store (see README): it keeps the entries it is given and sends them nowhere.
using System.Collections.Generic;

namespace QuaroVio
{
	public class Datapile
	{
		readonly List<string> entries = new List<string>();

		/// <summary>
		/// Queues one committed transaction (its rows as JSON).
		/// </summary>
		public void add(string data)
		{
			entries.Add(data);
		}
	}

	public interface IDatapileTransaction
	{
		void commit();
	}

	public enum DatapileOperation
	{
		LOOKUP,
		INSERT,
		ENSURE
	}
}
