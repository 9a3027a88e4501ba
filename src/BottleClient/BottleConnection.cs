/*
 * Opens a byte stream to host:port asynchronously through a single-use chain: DNS lookup, a TCP
 * connect to each resolved address in turn, then optional TLS with certificate pinning. The
 * outcome completes a BottleAsyncResult, which EndConnect inspects. One timer guards the current
 * phase. The state field lets late callbacks and timeouts tell whether their phase is still
 * current. A TCP or TLS failure moves on to the next address; a DNS failure ends the attempt.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Diagnostics;

namespace BottleClient
{
	public class BottleConnection: IDisposable
	{
		internal enum State
		{
			IDLE,
			DNS,
			TCP,
			SSL,
			CONNECTED,
			ERROR,
		}

		static readonly TraceSource trace= new TraceSource("BottleConnection");

		const int DNS_TIMEOUT= 10000;
		const int TCP_TIMEOUT= 10000;
		const int SSL_TIMEOUT= 10000;

		readonly string host;
		readonly ushort port;
		readonly bool encrypted;
		readonly byte[][] certificatePins;

		IPAddress[] addresses;
		int addressIndex;

		Timer timer;
		BottleAsyncResult asyncResult;

		State state;

		Stream stream;
		Socket socket;

		readonly object locker= new object();
		/// <summary>
		/// SHA-256, so each certificate pin must be 32 bytes.
		/// </summary>
		readonly HashAlgorithm hash= new SHA256Managed();

		public BottleConnection(string host, ushort port, bool encrypted, byte[][] certificatePins)
		{
			if (host == null)
				throw new ArgumentNullException("host");
			if (certificatePins != null)
			{
				foreach (byte[] pin in certificatePins)
				{
					if (pin.Length != hash.HashSize/8)
						throw new ArgumentException("invalid certificate pin size");
				}
			}
			this.host= host;
			this.port= port;
			this.encrypted= encrypted;
			this.certificatePins= certificatePins;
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
		/// timerState tells TimeoutCallback the phase: null for DNS, the Socket for TCP, the
		/// SslStream for TLS.
		/// </summary>
		void ArmTimeout(int ms, object timerState)
		{
			if (timer != null)
				timer.Dispose();
			timer= new Timer(TimeoutCallback, timerState, ms, 0);
		}

		bool ArrayEquals(byte[] arr1, byte[] arr2)
		{
			if (arr1.Length != arr2.Length)
				return false;
			for (int i= 0; i < arr1.Length; i++)
			{
				if (arr1[i] != arr2[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Hashes the certificate's public key bytes with SHA-256 and accepts any pin that matches
		/// them.
		/// </summary>
		bool CheckPins(X509Certificate certificate)
		{
			byte[] hashValue= hash.ComputeHash(certificate.GetPublicKey());
			foreach (byte[] pin in certificatePins)
			{
				if (ArrayEquals(pin, hashValue))
					return true;
			}
			return false;
		}

		/// <summary>
		/// With two addresses: the first failure moves to index 1 and connects again; the second
		/// makes the index 2, equal to the length, and errors out.
		/// </summary>
		void MoveToNextAddressOrError()
		{
			addressIndex++;
			if (addressIndex == addresses.Length)
				ErrorOut(new Exception("unable to connect to any address"));
			else
				RealConnect();
		}

		void Finish(Stream stream)
		{
			state= State.CONNECTED;
			this.stream= stream;
			asyncResult.Complete();
		}

		void ErrorOut(Exception e)
		{
			state= State.ERROR;
			asyncResult.Complete(e);
		}

		public IAsyncResult BeginConnect(AsyncCallback callback, object o)
		{
			lock (locker)
			{
				if (state != State.IDLE)
					throw new ArgumentException();
				state= State.DNS;
				// Callbacks take locker, so GetHostAddressesFinished cannot touch asyncResult
				// until this method has assigned it and released the lock.
				IAsyncResult ar= Dns.BeginGetHostAddresses(host, GetHostAddressesFinished, null);
				if (!ar.CompletedSynchronously)
					ArmTimeout(DNS_TIMEOUT, null);
				return asyncResult= new BottleAsyncResult(callback, o);
			}
		}

		/// <summary>
		/// Blocks until completion, closes the wait handle, and rethrows the stored exception, if
		/// any.
		/// </summary>
		public void EndConnect(IAsyncResult ar)
		{
			BottleAsyncResult asyncResult= ar as BottleAsyncResult;
			if (asyncResult == null)
				throw new ArgumentException();
			if (!asyncResult.IsCompleted)
				asyncResult.AsyncWaitHandle.WaitOne();
			asyncResult.AsyncWaitHandle.Close();
			if (asyncResult.AsyncException != null)
				throw asyncResult.AsyncException;
		}

		public string Host { get { return host; } }
		public ushort Port { get { return port; } }

		public Stream Stream { get { lock (locker) return stream; } }

		void GetHostAddressesFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				// A DNS timeout has already moved the state on; the late result is ended and
				// dropped.
				if (state != State.DNS)
				{
					/* abandon */
					try
					{
						Dns.EndGetHostAddresses(ar);
					}
					catch (Exception) {}
					return;
				}
				DisarmTimeout();
				try
				{
					addresses= Dns.EndGetHostAddresses(ar);
				}
				catch (Exception e)
				{
					ErrorOut(e);
					return;
				}
				RealConnect();
			}
		}

		void RealConnect()
		{
			IPAddress ip= addresses[addressIndex];
			socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			// Disables Nagle's algorithm so small frames are sent without delay.
			socket.SetSocketOption (SocketOptionLevel.Tcp, SocketOptionName.NoDelay, 1);
			state= State.TCP;
			IAsyncResult ar= socket.BeginConnect(ip, port, ConnectFinished, socket);
			if (!ar.CompletedSynchronously)
				ArmTimeout(TCP_TIMEOUT, socket);
		}

		void ConnectFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				DisarmTimeout();
				Socket sck= ar.AsyncState as Socket;
				try
				{
					sck.EndConnect(ar);
				}
				catch (Exception)
				{
					MoveToNextAddressOrError();
					return;
				}
				// The NetworkStream owns the socket, so disposing the stream also closes the
				// socket.
				Ssl(new NetworkStream(sck, true));
			}
		}

		void Ssl(NetworkStream netStream)
		{
			if (encrypted)
			{
				SslStream stream= new SslStream(netStream, false, CertificateValidationCallback);
				state= State.SSL;
				// Sends no client certificate, allows TLS 1.0 to 1.2, and does not check
				// revocation.
				IAsyncResult ar= stream.BeginAuthenticateAsClient(host, new X509CertificateCollection(), SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false, AuthenticateAsClientFinished, stream);
				if (!ar.CompletedSynchronously)
					ArmTimeout(SSL_TIMEOUT, stream);
			}
			else
				Finish(netStream);
		}

		void AuthenticateAsClientFinished(IAsyncResult ar)
		{
			lock (locker)
			{
				DisarmTimeout();
				SslStream stream= ar.AsyncState as SslStream;
				try
				{
					stream.EndAuthenticateAsClient(ar);
				}
				catch (Exception)
				{
					MoveToNextAddressOrError();
					return;
				}
				Finish(stream);
			}
		}

		/// <summary>
		/// With pins, a match on the server's own certificate is accepted even if the chain has
		/// errors. A match further up the chain needs a chain with no errors. Without pins,
		/// ordinary chain validation decides.
		/// </summary>
		bool CertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			lock (locker)
			{
				if (trace.Switch.ShouldTrace(TraceEventType.Verbose))
				{
					string hashString= BitConverter.ToString(hash.ComputeHash(certificate.GetRawCertData())).Replace("-", string.Empty);
					string publicKeyHashString= BitConverter.ToString(hash.ComputeHash(certificate.GetPublicKey())).Replace("-", string.Empty);
					foreach (X509ChainElement element in chain.ChainElements)
					{
						hashString= BitConverter.ToString(hash.ComputeHash(element.Certificate.GetRawCertData())).Replace("-", string.Empty);
						publicKeyHashString= BitConverter.ToString(hash.ComputeHash(element.Certificate.GetPublicKey())).Replace("-", string.Empty);
					}
				}
				if (certificatePins != null)
				{
					if (CheckPins(certificate))
						return true;
					// A pinned key further up the chain counts only for a chain that validates.
					if (errors != SslPolicyErrors.None)
						return false;
					foreach (X509ChainElement element in chain.ChainElements)
					{
						if (CheckPins(element.Certificate))
							return true;
					}
					return false;
				}
				else
					return errors == SslPolicyErrors.None;
			}
		}

		/// <summary>
		/// Closing the socket or disposing the TLS stream makes the pending operation fail, so its
		/// completion handler moves to the next address. A DNS timeout errors out directly. The
		/// state checks ignore timers from a phase already finished.
		/// </summary>
		void TimeoutCallback(object o)
		{
			lock (locker)
			{
				if (o is Socket)
				{
					if (state == State.TCP)
						((Socket)o).Close();
				}
				else if (o is SslStream)
				{
					if (state == State.SSL)
						((SslStream)o).Dispose();
				}
				else
				{
					if (state == State.DNS)
						ErrorOut(new Exception("DNS timeout"));
				}
			}
		}

		public void Dispose()
		{
			lock (locker)
			{
				DisarmTimeout();
				if (stream != null)
				{
					stream.Dispose();
					stream= null;
				}
				if (socket != null)
				{
					socket.Close();
				}
			}
		}
	}
}
