// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	// A plain HTTP request on a worker thread; the operation is done when the answer is in.
	public class UnityWebRequest : IDisposable
	{
		readonly HttpWebRequest request;

		public UnityWebRequest(string url, string method)
		{
			request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method;
		}

		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public string error { get; private set; }
		public bool isError { get { return error != null; } }

		public void SetRequestHeader(string name, string value)
		{
			if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
				request.ContentType = value;
			else
				request.Headers[name] = value;
		}

		public AsyncOperation Send()
		{
			AsyncOperation op = new AsyncOperation();
			Task.Run(() =>
			{
				try
				{
					if (uploadHandler != null)
						using (Stream s = request.GetRequestStream())
							s.Write(uploadHandler.data, 0, uploadHandler.data.Length);
					using (WebResponse response = request.GetResponse())
					using (MemoryStream m = new MemoryStream())
					{
						response.GetResponseStream().CopyTo(m);
						if (downloadHandler != null)
							downloadHandler.data = m.ToArray();
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				op.Complete();
			});
			return op;
		}

		public void Dispose()
		{
		}
	}

	public class DownloadHandler
	{
		public byte[] data { get; internal set; }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UploadHandler
	{
		internal byte[] data;
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			this.data = data;
		}
	}
}
