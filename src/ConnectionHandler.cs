/*
 * Wraps a BottleClient connection. Init builds and starts the client from a ConnectionConfig, and
 * SendRequest and SendNotification encode protobuf messages with codes from MessageCodeMap. Update
 * must be called regularly: it reports state changes and slow responses, then dispatches incoming
 * frames. A reply reaches a one-shot callback keyed by request number, and also every static async
 * callback registered for its message code.
 */
using BottleClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Google.Protobuf;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;

public class ConnectionHandler : Singleton<ConnectionHandler> {
	private static byte[][] devPins = new byte[][] {
		new byte[] {
			0xA2, 0xBA, 0x6C, 0x3F, 0xF5, 0x53, 0x21, 0x34, 0xA8, 0x85, 0xD9, 0x96,
			0xC5, 0x3B, 0xF9, 0x40, 0x4A, 0xDE, 0x28, 0x58, 0x2E, 0x95, 0x67, 0x95,
			0x06, 0xD4, 0xA8, 0x4A, 0xB4, 0xDF, 0x56, 0x60,
		}
	};
	/// <summary>
	/// Init passes this table instead of devPins when config.isProductionServer is true.
	/// </summary>
	private static byte[][] prodPins = new byte[][]{
		new byte[] {
			0x2C, 0xA1, 0x2D, 0x94, 0x38, 0xB6, 0xB5, 0x43, 0x15, 0x70, 0xB1, 0x9E,
			0x43, 0xC3, 0xF2, 0xDA, 0x0A, 0x3E, 0x00, 0x3C, 0x20, 0xDF, 0x3D, 0x2B,
			0xC4, 0xEA, 0x6B, 0x4E, 0xAA, 0x1F, 0xE9, 0xC3
		}
	};

	private BottleClient.BottleClient client;

	public int millisToShowConnectionLost = 3000;
	
	private BottleClient.BottleClient.State state;
	private bool isSlowResponse = false;
	public ConnectionConfig config;

	private Action<BottleClient.BottleClient.State, BottleClient.BottleClient.State> onStateChange;
	private Action onSlowResponse;
	private Action onMessageReceived;

	private Dictionary<int, Action<byte[]>> callbacks;
	/// <summary>
	/// Static, so registrations are shared by all instances and outlive a disposed handler until
	/// ClearAsyncCallbacks or an unregister call removes them.
	/// </summary>
	private static Dictionary<WeakReferencePair<int>, Action<byte[]>> asyncCallbacks = new Dictionary<WeakReferencePair<int>, Action<byte[]>>();
	/// <summary>
	/// Request numbers start at 1 and rise by one per SendRequest; they key the one-shot entries in
	/// callbacks.
	/// </summary>
	private int request = 1;

    public ConnectionHandler() {
		callbacks = new Dictionary<int, Action<byte[]>>();
	}
    
    public static void ClearAsyncCallbacks(){
        asyncCallbacks = new Dictionary<WeakReferencePair<int>, Action<byte[]>>();
    }

	public void Init(
			ConnectionConfig config,
			Action<BottleClient.BottleClient.State, BottleClient.BottleClient.State> onStateChange,
			Action onSlowResponse,
			Action onMessageReceived
	) {
		this.config = config;
		client = new BottleClient.BottleClient(config.host, config.port, config.isEncrypted,
            config.isProductionServer ? prodPins: devPins, config.path);
		client.Start();
		// Starting from IDLE means the first Update reports a change if the client has already
		// left IDLE.
		state = BottleClient.BottleClient.State.IDLE;
    
        this.onMessageReceived = onMessageReceived;
        this.onStateChange = onStateChange;
		this.onSlowResponse = onSlowResponse;
	}

    public override void Dispose(){
		base.Dispose();
		if(client != null){
			client.Dispose();
		}
    }
	
	/* Request with callback */
	public void SendRequest<Response>(IMessage message, Action<Response> callback = null) where Response : IMessage<Response>, new() {
		int thisRequestNo = request++;
		int messageCode = MessageCodeMap.GetMessageCode(message.GetType());
		client.SendRequest(messageCode, thisRequestNo, message.ToByteArray());

		// Start connection lost timer
		var timer = new System.Threading.Timer((x) => {
			isSlowResponse = true;
		}, null, millisToShowConnectionLost, 0);

		log(">>>", message);
		if (callback != null) {
			Debug.Log("save callback for request: " + thisRequestNo + ", message code: " + messageCode);
			callbacks[thisRequestNo] = payload => {
				// ParseFrom calls this factory to create the instance it fills, so disposing the
				// timer, notifying and logging all happen as the reply is parsed.
				callback(new MessageParser<Response>(() => {
					timer.Dispose();
				    if (onMessageReceived != null){
				        onMessageReceived();
				    }
					isSlowResponse = false;
					var response = new Response();
					log("<<<", response);
					return response;
				}).ParseFrom(payload));
			};
		}
		else {
			callbacks[thisRequestNo] = payload => {
				timer.Dispose();
                if (onMessageReceived != null){
                    onMessageReceived();
                }
				isSlowResponse = false;
			};
		}
	}

    private void log(string prefix, IMessage msg){
        string name = msg.Descriptor.ClrType.ToString();
        // Keeps only the text after the last dot, so A.B.Ping logs as Ping; a name with no dot
        // stays whole because LastIndexOf returns -1.
        Debug.Log( DateTime.Now.ToString("H:mm:ss.fff") + " " + prefix + " <color=#0B5800>" + name.Substring(name.LastIndexOf(".") + 1) + "</color>");
	}

	/* Fire and forget */
	public void SendNotification(IMessage message, bool verbose = true) {
		int messageCode = MessageCodeMap.GetMessageCode(message.GetType());
		// Unlike SendRequest, no request number, timer or callback is recorded.
		client.SendNotification(messageCode, message.ToByteArray());
	}

	/* Register for asynchronous callback */
	public ConnectionHandler RegisterResponseCallback<Response>(Action<Response> callback, object owner) where Response : IMessage<Response>, new() {
		int messageCode = MessageCodeMap.GetMessageCode(typeof(Response));
		// The key pairs the message code with owner, whose weak target UnregisterAllCallbacks
		// later matches by reference.
		asyncCallbacks[new WeakReferencePair<int>(messageCode, owner)] = payload => {
			callback(new MessageParser<Response>(() => {
				Response response = new Response();
				log("<<<", response);
				return response;
			}).ParseFrom(payload));
		};
		// Returns the handler so registrations can be chained.
		return this;
	}

	public void UnregisterResponseCallback<Response>(Action<Response> callback, object owner) where Response : IMessage<Response>, new() {
		int messageCode = MessageCodeMap.GetMessageCode(typeof(Response));
		WeakReferencePair<int> wrp = new WeakReferencePair<int>(messageCode, owner);
		if(asyncCallbacks != null && asyncCallbacks.ContainsKey(wrp)) {
			asyncCallbacks.Remove(wrp);
		}
	}

	public void UnregisterAllCallbacks(object owner) {
		// ToList snapshots the keys first, because removing entries while enumerating the
		// dictionary would throw.
		asyncCallbacks.Where(kvp => kvp.Key.tuple.Item2.Target == owner).Select(kvp => kvp.Key).ToList().ForEach(key => asyncCallbacks.Remove(key));
	}

	public BottleClient.BottleClient.State GetState() {
		return state;
	}

	public void Update() {
		if(client == null) {
	        return;
	    }
		// Timer threads set the flag; turning it into a callback here runs onSlowResponse on the
		// thread that calls Update.
		if (isSlowResponse) {
			isSlowResponse = false;
			if (onSlowResponse != null)
				onSlowResponse();
		}
		// State changes are reported, with old and new state, before any frames are handled.
		if (client.GetState() != state) {
			onStateChange(state, client.GetState());
			state = client.GetState();
		}
		if (client.GetState() == BottleClient.BottleClient.State.CONNECTED) {
			{
				// handles response for request
				BottleClient.Frame frame = client.PollNextFrame();
				// Drains every queued frame until PollNextFrame returns null; frames are polled
				// only while CONNECTED.
				while (frame != null) {
					if (callbacks.ContainsKey(frame.requestNo)) {
						callbacks[frame.requestNo](frame.payload);
						// Removed after firing, so each request callback runs at most once.
						callbacks.Remove(frame.requestNo);
					}
					// Every async callback for frame.code also runs, so one frame can fire both
					// kinds; the ToList snapshot lets callbacks register or unregister during
					// dispatch.
					asyncCallbacks.Where(kvp => kvp.Key.tuple.Item1 == frame.code).Select(kvp => kvp.Value).ToList().ForEach(action => action(frame.payload));
					frame = client.PollNextFrame();
				}
			}
		}
	}
}
