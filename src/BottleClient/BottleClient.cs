/*
 * Keeps a framed, reconnecting session to a server over a BottleConnection. Start opens the
 * connection, then ConnectFinished, WriteHttpUpgrade and HttpResponseFinished perform an HTTP
 * upgrade. Connected then resends retained frames and starts the ReadSomething loop. Every failure
 * or timeout goes through RetryOrFail, which reconnects after a growing delay and gives up into
 * ERROR after MAX_RETRIES. All fields are guarded by locker, which each public method and async
 * callback takes. Sent frames are kept in outputQueue for resending after a reconnect, and decoded
 * frames wait in inputQueue until PollNextFrame takes them.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using System;
using System.Net.Security;
using System.Threading;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Collections.Generic;

namespace BottleClient
{
	public class BottleClient
	{
		public enum State
		{
			IDLE,
			CONNECTING,
			CONNECTED,
			ERROR,
		}

		const int HTTP_TIMEOUT = 10000;
		/// <summary>
		/// Rearmed on every send while any request is unanswered, so the 30 s is counted from the
		/// most recent send.
		/// </summary>
		const int REQUEST_TIMEOUT = 30000;
		const int MAX_RETRIES = 10;
		const int RETRY_SLEEP = 1000;
		/// <summary>
		/// While connected, outputQueue is trimmed to the newest two frames after each enqueue;
		/// while not connected it is not trimmed.
		/// </summary>
		const int OUTPUT_BUFFER_SIZE = 2;

		static readonly TraceSource trace = new TraceSource("BottleClient");

		readonly string host;
		readonly ushort port;
		readonly bool encrypted;
		readonly byte[][] certificatePins;
		readonly string path;

		readonly byte[] inputBuffer;
		BottleConnection connection;
		int inputBufferOffset;

		readonly FrameCodec codec;
		string session;
		/// <summary>
		/// Sent as bottle-last-seq-received when resuming a session.
		/// </summary>
		int lastSeqReceived;

		/// <summary>
		/// Consecutive failures; reset to zero in Connected.
		/// </summary>
		int retry;

		State state;
		readonly Queue<Frame> outputQueue;
		readonly Queue<Frame> inputQueue;
		readonly Queue<byte[]> pendingWrites = new Queue<byte[]>();
		/// <summary>
		/// At most one BeginWrite is outstanding on the stream; this is true from StartNextWrite
		/// until pendingWrites runs empty.
		/// </summary>
		bool writing;

		/// <summary>
		/// Pre-incremented, so the first frame sent carries sequence number 1.
		/// </summary>
		int sequenceNoGen;

		Timer timer;
		/// <summary>
		/// Counts frames with a nonzero requestNo that were sent but not yet matched by a received
		/// frame with a nonzero requestNo.
		/// </summary>
		int inFlightRequests;

		readonly object locker = new object();

		public BottleClient(string host, ushort port, bool encrypted,
						    byte[][] certificatePins)
					 : this(host, port, encrypted, certificatePins, "/")
        {
		}

		public BottleClient(string host, ushort port, bool encrypted,
		                    byte[][] certificatePins,
		                    string path)
		{
			this.host= host;
			this.port= port;
			this.encrypted= encrypted;
			this.certificatePins= certificatePins;
			this.path= path;

			// Same size as FrameCodec.MAX_LENGTH, so one frame of the largest encodable size fits.
			inputBuffer= new byte[1*1024*1024-1];
			inputBufferOffset= 0;

			codec= new FrameCodec();
			outputQueue= new Queue<Frame>();
			inputQueue= new Queue<Frame>();
		}

		void DisarmTimeout()
		{
			if (timer != null)
			{
				timer.Dispose();
				timer= null;
			}
		}

		/// <summary>
		/// Only one timer exists at a time; arming replaces and disposes the previous one, and a
		/// period of 0 makes it fire once.
		/// </summary>
		void ArmTimeout(TimerCallback callback, int ms)
		{
			if (timer != null)
				timer.Dispose();
			timer= new Timer(callback, null, ms, 0);
		}

		/// <summary>
		/// Caller holds locker. A frame sent while not connected is still queued, and Resend writes
		/// it once the upgrade succeeds.
		/// </summary>
		void WriteFrame(Frame frame)
		{
			outputQueue.Enqueue(frame);
			while (state == State.CONNECTED && outputQueue.Count > OUTPUT_BUFFER_SIZE)
				outputQueue.Dequeue();
			if (frame.requestNo != 0)
				inFlightRequests++;
			if (state == State.CONNECTED)
			{
				byte[] bytes= codec.Encode(frame);
				QueueWrite(bytes);
				if (inFlightRequests > 0)
					ArmTimeout(TimeoutCallback, REQUEST_TIMEOUT);
			}
		}

		/// <summary>
		/// Re-encodes each retained frame in queue order onto the new connection.
		/// </summary>
		void Resend()
		{
			if (outputQueue.Count > 0)
			{
				foreach (Frame f in outputQueue)
				{
					byte[] bytes= codec.Encode(f);
					QueueWrite(bytes);
				}
				if (inFlightRequests > 0)
					ArmTimeout(TimeoutCallback, REQUEST_TIMEOUT);
			}
		}

		void QueueWrite(byte[] bytes)
		{
			pendingWrites.Enqueue(bytes);
			if (!writing)
				StartNextWrite();
		}

		void StartNextWrite()
		{
			if (pendingWrites.Count == 0)
			{
				writing= false;
				return;
			}
			writing= true;
			byte[] bytes= pendingWrites.Dequeue();
			// The connection object is passed as state so WriteFinished can ignore completions
			// from a connection that has since been replaced.
			connection.Stream.BeginWrite(bytes, 0, bytes.Length, WriteFinished, connection);
		}

		void WriteFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				if (connection == null || ar.AsyncState != connection)
					return;
				try
				{
					connection.Stream.EndWrite(ar);
				}
				catch (Exception)
				{
					RetryOrFail();
					return;
				}
				StartNextWrite();
			}
		}

		void FrameReceived(Frame frame)
		{
			// Recorded so a later upgrade can resume after this sequence number.
			lastSeqReceived= frame.sequenceNo;

			if (frame.requestNo != 0)
				inFlightRequests--;
			if (inFlightRequests < 0) Fail();
			if (inFlightRequests == 0) DisarmTimeout();

			inputQueue.Enqueue(frame);
		}

		/// <summary>
		/// Drops the transport but keeps outputQueue, session and lastSeqReceived, so a reconnect
		/// can resume.
		/// </summary>
		void Reset()
		{
			DisarmTimeout();
			if (connection != null)
			{
				connection.Dispose();
				connection= null;
			}
			pendingWrites.Clear();
			writing= false;
			inputBufferOffset= 0;
		}

		void Connected()
		{
			DisarmTimeout();
			retry= 0;
			// Discards the upgrade response bytes so frame decoding starts at offset 0.
			inputBufferOffset= 0;
			state= State.CONNECTED;
			Resend();
			TryToReadSomething();
		}

		/// <summary>
		/// Backoff grows linearly with the attempt count: the third failure waits 3000 ms. The
		/// eleventh consecutive failure calls Fail instead.
		/// </summary>
		void RetryOrFail()
		{
			retry++;
			if (retry > MAX_RETRIES)
				Fail();
			else
			{
				Reset();
				state= State.CONNECTING;
				ArmTimeout(RetryConnection, RETRY_SLEEP*retry);
			}
		}

		/// <summary>
		/// Runs on the timer thread, hence the lock.
		/// </summary>
		void RetryConnection(object o)
		{
			lock (locker)
			{
				connection= new BottleConnection(host, port, encrypted, certificatePins);
				connection.BeginConnect(ConnectFinished, null);
			}
		}

		/// <summary>
		/// Terminal: state stays ERROR, and Start refuses anything but IDLE, so this client cannot
		/// be restarted.
		/// </summary>
		void Fail()
		{
			Reset();
			state= State.ERROR;
			outputQueue.Clear();
		}

        /// <summary>
        /// Override point for extra upgrade headers. They are applied after the built-in ones, and
        /// setHeader overwrites by lower-cased name, so an extra header with the same name replaces
        /// a built-in one.
        /// </summary>
        public virtual Dictionary<string, string> GetExtraHeaders()
        {
            return new Dictionary<string, string>();
        }
        
		public State GetState()
		{
			lock (locker)
				return state;
		}

		/// <summary>
		/// Only valid from IDLE; any other state throws ArgumentException.
		/// </summary>
		public void Start()
		{
			lock (locker)
			{
				if (state != State.IDLE)
					throw new ArgumentException();
				state= State.CONNECTING;
				connection= new BottleConnection(host, port, encrypted, certificatePins);
				connection.BeginConnect(ConnectFinished, null);
			}
		}

		public void Dispose()
		{
			lock (locker)
				Fail();
		}

		public void SendRequest(int code, int requestNo, byte[] payload)
		{
			lock (locker)
				WriteFrame(new Frame(code, ++sequenceNoGen, requestNo, payload));
		}

		public void SendNotification(int code, byte[] payload)
		{
			lock (locker)
				WriteFrame(new Frame(code, ++sequenceNoGen, 0, payload));
		}

		/// <summary>
		/// Non-blocking: returns null when no frame is waiting.
		/// </summary>
		public Frame PollNextFrame()
		{
			lock (locker) {
				try {
					return inputQueue.Dequeue();
				}
				catch (InvalidOperationException) {
					return null;
				}
			}
		}

		void ConnectFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				try
				{
					connection.EndConnect(ar);
				}
				catch (Exception)
				{
					RetryOrFail();
					return;
				}
				WriteHttpUpgrade();
			}
		}

		void WriteHttpUpgrade()
		{
			HttpRequest r= new HttpRequest("GET", path);
			r.setHeader("host", host);
			r.setHeader("connection", "upgrade");
			r.setHeader("upgrade", "bottle");
            // Resume headers are sent only after a first upgrade has stored a session.
            if (session != null)
			{
				r.setHeader("bottle-session", session);
				r.setHeader("bottle-last-seq-received", lastSeqReceived.ToString());
			}
            foreach (KeyValuePair<string, string> pair in GetExtraHeaders())
            {
                r.setHeader(pair.Key, pair.Value);
            }
			byte[] req= r.FormatBytes();
			connection.Stream.BeginWrite(req, 0, req.Length, WriteHttpUpgradeFinished, null);
			// One timeout covers both the write and the wait for a complete response.
			ArmTimeout(TimeoutCallback, HTTP_TIMEOUT);
		}

		void WriteHttpUpgradeFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				try
				{
					connection.Stream.EndWrite(ar);
				}
				catch (Exception)
				{
					RetryOrFail();
					return;
				}
				ReadHttpResponse();
			}
		}

		void ReadHttpResponse()
		{
			// Appends at inputBufferOffset, so a response arriving in several reads accumulates in
			// the buffer.
			connection.Stream.BeginRead(inputBuffer, inputBufferOffset, inputBuffer.Length - inputBufferOffset, HttpResponseFinished, null);
		}

		void HttpResponseFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				try
				{
					int count= connection.Stream.EndRead(ar);
					inputBufferOffset+= count;
					if (count == 0) // remote end closed connection
					{
						RetryOrFail();
						return;
					}
				}
				catch (Exception)
				{
					RetryOrFail();
					return;
				}
				// The buffer filled up without a complete header block.
				if (inputBufferOffset == inputBuffer.Length) // avoid overflow
				{
					RetryOrFail();
					return;
				}
				string data= Encoding.UTF8.GetString(inputBuffer, 0, inputBufferOffset);
				if (data.EndsWith("\r\n\r\n"))
				{
					HttpResponse resp= HttpResponse.Parse(data);
					if (resp != null)
					{
						// HttpResponse.Parse lower-cases header values, so they are compared in
						// lower case; the status line is compared exactly.
						if ("HTTP/1.1 101 Switching Protocols".Equals(resp.ResponseLine) &&
							"upgrade".Equals(resp.getHeader("connection")) &&
							"bottle".Equals(resp.getHeader("upgrade")))
						{
							string s= resp.getHeader("bottle-session");
							// The first upgrade stores the server's session; on a reconnect, a
							// different session id cannot be resumed.
							if (session != null && s != session) // new session, can't resume
							{
								Fail();
								return;
							}
							session= s;
							Connected();
						}
						// Any other parsed status starts no further read, and the HTTP timeout
						// still armed from WriteHttpUpgrade then triggers a retry.
						if ("HTTP/1.1 400 Bad Request".Equals(resp.ResponseLine))
						{
							// permanent error
							Fail();
						}
					}
					else // try again later
						RetryOrFail();
				}
				else
					ReadHttpResponse();
			}
		}

		void TryToReadSomething()
		{
			connection.Stream.BeginRead(inputBuffer, inputBufferOffset, inputBuffer.Length - inputBufferOffset, ReadSomething, null);
		}

		void ReadSomething(IAsyncResult ar)
		{
			lock (locker)
			{
				try
				{
					int count= connection.Stream.EndRead(ar);
					inputBufferOffset+= count;
					if (count == 0) // remote end closed connection
					{
						RetryOrFail();
						return;
					}
				}
				catch (Exception) // schedule retry
				{
					RetryOrFail();
					return;
				}
				// Decodes every complete frame and shifts the remainder to the buffer start.
				// Example: with 40 bytes buffered and a 16-byte first frame, 24 bytes are copied
				// to offset 0 and the offset becomes 24.
				while (codec.CanDecode(inputBuffer, inputBufferOffset))
				{
					int length;
					Frame frame= codec.Decode(inputBuffer, inputBufferOffset, out length);
					if (length == inputBufferOffset)
						inputBufferOffset= 0;
					else
					{
						Array.Copy(inputBuffer, length, inputBuffer, 0, inputBufferOffset-length);
						inputBufferOffset-= length;
					}
					FrameReceived(frame);
				}
				TryToReadSomething();
			}
		}

		/// <summary>
		/// A request timeout and an upgrade timeout are both handled as a broken connection.
		/// </summary>
		void TimeoutCallback(object o)
		{
			lock (locker)
			{
				RetryOrFail();
			}
		}
	}
}
