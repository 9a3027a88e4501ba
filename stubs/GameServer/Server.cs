// Part of the stand-in for the game server (see README): the bottle transport. It listens on
// 127.0.0.1 only, answers the HTTP upgrade, and reads and writes the frames of each session with
// the game's own FrameCodec; Game answers the messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BottleClient;
using Com.Dorvoro.Mango.Pvp.Messages;
using Google.Protobuf;

namespace GameServer
{
	public class Server
	{
		readonly TcpListener listener;
		readonly Game game;
		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

		public Server(int port, string modelPath)
		{
			// The same map the client builds in GameLoop.Start.
			MessageCodeMap.Init(PvpMessagesReflection.Descriptor);
			game = new Game(modelPath);
			listener = new TcpListener(IPAddress.Loopback, port);
			// A restarted server takes its port back at once.
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public static void Main(string[] args)
		{
			Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8701,
				Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "model.json"));
			server.Start();
			Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return; // stopped
				}
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					Serve(client.GetStream());
				}
				catch (Exception e)
				{
					Console.WriteLine("connection closed: " + e.Message);
				}
			}
		}

		void Serve(Stream stream)
		{
			byte[] buf = new byte[FrameCodec.MAX_LENGTH];
			int length = 0;
			int end;
			while ((end = HeaderEnd(buf, length)) < 0)
			{
				if (!Read(stream, buf, ref length))
					return;
			}
			Dictionary<string, string> headers = ParseHeaders(Encoding.UTF8.GetString(buf, 0, end));
			length -= end;
			Array.Copy(buf, end, buf, 0, length);
			string value;
			if (!headers.TryGetValue("upgrade", out value) || value != "bottle")
			{
				byte[] bad = Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\n\r\n");
				stream.Write(bad, 0, bad.Length);
				return;
			}

			// A known session resumes: the client resends its last frames (those already handled
			// are skipped by sequence number) and gets again the frames it missed.
			Session session = null;
			int resumeAfter = -1;
			lock (sessions)
			{
				if (headers.TryGetValue("bottle-session", out value) && sessions.TryGetValue(value, out session))
					resumeAfter = int.Parse(headers["bottle-last-seq-received"]);
				else
				{
					session = new Session(Guid.NewGuid().ToString("N"));
					sessions[session.id] = session;
				}
			}
			session.Attach(stream);

			FrameCodec codec = new FrameCodec();
			while (true)
			{
				while (codec.CanDecode(buf, length))
				{
					int read;
					Frame frame = codec.Decode(buf, length, out read);
					length -= read;
					Array.Copy(buf, read, buf, 0, length);
					if (resumeAfter >= 0)
					{
						// Written only now, so they do not reach the client with the upgrade answer.
						session.Resend(resumeAfter);
						resumeAfter = -1;
					}
					if (frame.sequenceNo > session.lastSequenceNo)
					{
						session.lastSequenceNo = frame.sequenceNo;
						game.Handle(session, frame);
					}
				}
				if (!Read(stream, buf, ref length))
					return;
			}
		}

		static bool Read(Stream stream, byte[] buf, ref int length)
		{
			int count = stream.Read(buf, length, buf.Length - length);
			length += count;
			return count > 0;
		}

		static int HeaderEnd(byte[] buf, int length)
		{
			for (int i = 3; i < length; i++)
			{
				if (buf[i - 3] == '\r' && buf[i - 2] == '\n' && buf[i - 1] == '\r' && buf[i] == '\n')
					return i + 1;
			}
			return -1;
		}

		static Dictionary<string, string> ParseHeaders(string request)
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			foreach (string line in request.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = line.Split(new[] { ':' }, 2);
				if (parts.Length == 2)
					headers[parts[0].Trim().ToLowerInvariant()] = parts[1].Trim();
			}
			return headers;
		}
	}

	/// <summary>
	/// One client's bottle session: it outlives a dropped connection, as the client resumes it.
	/// </summary>
	public class Session
	{
		const int KEPT_FRAMES = 16;

		public readonly string id;
		public PlayerState player;
		internal int lastSequenceNo;

		readonly FrameCodec codec = new FrameCodec();
		readonly List<Frame> sent = new List<Frame>();
		int sequenceNo;
		Stream stream;

		public Session(string id)
		{
			this.id = id;
		}

		internal void Attach(Stream stream)
		{
			lock (this)
			{
				this.stream = stream;
				byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nconnection: upgrade\r\n" +
					"upgrade: bottle\r\nbottle-session: " + id + "\r\n\r\n");
				stream.Write(answer, 0, answer.Length);
			}
		}

		/// <summary>
		/// requestNo 0 makes a push.
		/// </summary>
		public void Send(IMessage message, int requestNo)
		{
			lock (this)
			{
				Frame frame = new Frame(MessageCodeMap.GetMessageCode(message.GetType()), ++sequenceNo, requestNo,
					message.ToByteArray());
				sent.Add(frame);
				if (sent.Count > KEPT_FRAMES)
					sent.RemoveAt(0);
				Write(frame);
			}
		}

		internal void Resend(int lastReceived)
		{
			lock (this)
			{
				foreach (Frame frame in sent)
				{
					if (frame.sequenceNo > lastReceived)
						Write(frame);
				}
			}
		}

		void Write(Frame frame)
		{
			byte[] bytes = codec.Encode(frame);
			try
			{
				stream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception)
			{
				// The connection is gone; the client resumes the session and gets the frame again.
			}
		}
	}
}
