/*
 * Collects datapile operations as rows and writes them in a single call. Each row holds a
 * timestamp, schema, table, lower-cased operation name and its column list. Each call returns a
 * reference to its row, which later rows in the same transaction can use as a column value. commit
 * serializes all rows to JSON and hands the string to the datapile.
 */
using System;
using System.Collections.Generic;

namespace QuaroVio
{
	public class DatapileTransaction: IDatapileTransaction
	{
		private Datapile datapile;
		private List<Object> rows;

		public DatapileTransaction(Datapile datapile)
		{
			this.datapile= datapile;
		}

		public DatapileIdRef lookup(string schema, string table, Dictionary<string, object> dictionary)
		{
			return execute(DatapileOperation.LOOKUP, schema, table, dictionary);
		}

		public DatapileIdRef insert(string schema, string table, Dictionary<string, object> dictionary)
		{
			return execute(DatapileOperation.INSERT, schema, table, dictionary);
		}

		public DatapileIdRef ensure(string schema, string table, Dictionary<string, object> dictionary)
		{
			return execute(DatapileOperation.ENSURE, schema, table, dictionary);
		}

		public DatapileIdRef execute(DatapileOperation operation, string schema, string table,
									 Dictionary<string, object> dictionary)
		{
			if (rows == null)
				rows = new List<Object>();
			List<Object> cols= new List<Object>();
			foreach (KeyValuePair<string, object> pair in dictionary)
			{
				Dictionary<string, object> col= new Dictionary<string, object>();
				string key= pair.Key;
				object value= pair.Value;
				col.Add("n", key);
				// A reference is stored under "ref" as the earlier row's index; other values go
				// under "v".
				if (value is DatapileIdRef)
					col.Add("ref", (value as DatapileIdRef).getIdRef());
				else
					col.Add("v", value);
				cols.Add(col);
			}
			Dictionary<string, object> row= new Dictionary<string, object>();
			row.Add("ts", Util.now());
			row.Add("sch", schema);
			row.Add("tbl", table);
			row.Add("op", operation.ToString().ToLower());
			row.Add("col", cols);
			// The index is taken before adding, so the first row gets 0, the second 1.
			DatapileIdRef idRef= new DatapileIdRef(rows.Count);
			rows.Add(row);
			return idRef;
		}

		public void commit()
		{
			datapile.add(MiniJSON.Json.Serialize(rows));
		}
	}
}
