/*
 * Builds a minimal HTTP/1.1 request, a method and target line followed by headers and a blank
 * line, and encodes it as UTF-8 bytes.
 */
using System.Collections.Generic;
using System.Text;
using System;

namespace BottleClient
{
	class HttpRequest
	{
		private readonly string method;
		private readonly string url;
		private readonly Dictionary<string, string> headers;

		public HttpRequest(string method, string url)
		{
			// The method is upper-cased, so "get" is sent as GET.
			this.method= method.ToUpperInvariant();
			this.url= url;
			headers= new Dictionary<string, string>();

		}

		public void setHeader(string name, string value)
		{
			// Names are lower-cased, so setting "Host" after "host" overwrites the earlier value.
			headers[name.ToLowerInvariant()]= value;
		}

		public string FormatString()
		{
			StringBuilder sb= new StringBuilder();
			sb.Append(method);
			sb.Append(' ');
			sb.Append(url);
			sb.Append(" HTTP/1.1\r\n");
			foreach (var entry in headers)
			{
				sb.Append(entry.Key);
				sb.Append(": ");
				sb.Append(entry.Value);
				sb.Append("\r\n");
			}
			sb.Append("\r\n");
			return sb.ToString();
		}

		public byte[] FormatBytes()
		{
			return Encoding.UTF8.GetBytes(FormatString());
		}
	}
}
