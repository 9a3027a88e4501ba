/*
 * Parses a raw HTTP response header block into its status line and a header map. Header names and
 * values are both lower-cased.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;

namespace BottleClient
{
	class HttpResponse
	{
		static readonly TraceSource trace= new TraceSource("HttpResponse");

		private readonly string responseLine;
		private readonly Dictionary<string, string> headers;

		private HttpResponse(string responseLine, Dictionary<string, string> headers)
		{
			this.responseLine= responseLine;
			this.headers= headers;
		}

		public string ResponseLine { get { return responseLine; } }

		public string getHeader(string name)
		{
			// Lookup is case-insensitive because the name is lower-cased like the stored keys.
			return headers[name.ToLowerInvariant()];
		}

		public static HttpResponse Parse(string data)
		{
			// Splits on '\n' and trims each piece, so both CRLF and bare LF line endings work.
			string[] lines= data.Trim().Split(new char[]{'\n'}, StringSplitOptions.RemoveEmptyEntries);
			if (lines.Length == 0)
				return null;
			string responseLine= lines[0].Trim();
			if (!responseLine.StartsWith("HTTP/"))
				return null;
			Dictionary<string, string> headers= new Dictionary<string, string>();
			for (int i= 1; i < lines.Length; i++)
			{
				string[] parts= lines[i].Split(new char[]{':'}, 2);
				// Returns null when a header line has no colon. Only the first colon splits, so
				// values keep any later colons.
				if (parts.Length != 2)
					return null;
				string name= parts[0].Trim().ToLowerInvariant();
				string val= parts[1].Trim().ToLowerInvariant();
				headers[name]= val;
			}
			return new HttpResponse(responseLine, headers);
		}
	}
}
