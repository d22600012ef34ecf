using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Bridges Unity to a native GameKit plugin; the native side reports events through the static On*
/// methods, which reach the single scene instance via Instance.
/// </summary>
public class GKExtension : MonoBehaviour {
	#region Native code calls
	
	/// <summary>
	/// "__Internal" binds to symbols linked into the app itself, as plugins are on iOS; elsewhere
	/// these calls throw, which only Initialize catches.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern bool nativeInitializeGKExtension (object instance);

	[DllImport ("__Internal")]
	private static extern void nativeStartNetworking (bool serverMode, bool autoAction);

	[DllImport ("__Internal")]
	private static extern void nativeBroadcastData (byte[] data, int length, bool reliable);

	[DllImport ("__Internal")]
	private static extern void nativeAcceptConnection (string peerID);

	[DllImport ("__Internal")]
	private static extern void nativeDenyConnection (string peerID);
	
	[DllImport ("__Internal")]
	private static extern void nativeDisconnect ();

	[DllImport ("__Internal")]
	private static extern string nativeDisplayName (string peerID);
	
	[DllImport ("__Internal")]
	private static extern void nativeConnectTo (string peerID);
	
	[DllImport ("__Internal")]
	private static extern IntPtr nativeAvailablePeers ();
	
	#endregion
	
	/// <summary>
	/// Singleton instance of this GKExtension component
	/// </summary>
	private static GKExtension instance = null;
	
	/// <summary>
	/// True if this class has been initialized or not error have occurred on initialization
	/// </summary>
	private bool initialized = false;
	
	#region Events

	/// <summary>
	/// Event raised when Game Kit Service sends data from another peer.
	/// </summary>
	public event DataReceivedHandler DataReceived { add { dataReceived = null; dataReceived += value;} remove { dataReceived -= value;} }
	/// <summary>
	/// Every add on the public events first clears this field, so only the most recent subscriber
	/// is called; subscribing a second handler drops the first.
	/// </summary>
	private event DataReceivedHandler dataReceived;
	/// <summary>
	/// Event raised when Game Kit Service finds a new peer
	/// </summary>
	public event PeerEventHandler PeerAvailable { add { peerAvailable = null; peerAvailable += value;} remove { peerAvailable -= value;} }
	private event PeerEventHandler peerAvailable;
	/// <summary>
	/// Event raised when Game Kit Service lost a peer
	/// </summary>
	public event PeerEventHandler PeerUnavailable { add { peerUnavailable = null; peerUnavailable += value;} remove { peerUnavailable -= value;} }
	private event PeerEventHandler peerUnavailable;
	
	/// <summary>
	/// Event raised when Game Kit Service has established and connected a peer.
	/// </summary>
	public event PeerEventHandler PeerConnected { add { peerConnected = null; peerConnected += value;} remove { peerConnected -= value;} }
	private event PeerEventHandler peerConnected;
	/// <summary>
	/// Event raised when Game Kit Service has disconnected a peer.
	/// </summary>
	public event PeerEventHandler PeerDisconnected { add { peerDisconnected = null; peerDisconnected += value;} remove { peerDisconnected -= value;} }
	private event PeerEventHandler peerDisconnected;
	/// <summary>
	/// Event raised when Game Kit Service has been invited and the connection is pending for accept/deny.
	/// </summary>
	public event PeerEventHandler ConnectionRequested { add { connectionRequested = null; connectionRequested += value;} remove { connectionRequested -= value;} }
	private event PeerEventHandler connectionRequested;
	/// <summary>
	/// Event raised when Game Kit Service failed to establish a connection.
	/// </summary>
	public event PeerEventHandler ConnecionFailed { add { connecionFailed = null; connecionFailed += value;} remove { connecionFailed -= value;} }
	private event PeerEventHandler connecionFailed;
	
	/// <summary>
	/// Event raised when the Game Kit service lost contact with an active peer.
	/// </summary>
	public event SimpleEventHandler SessionLost { add { sessionLost = null; sessionLost += value;} remove { sessionLost -= value;} }
	private event SimpleEventHandler sessionLost;

	#endregion
	
	/// <summary>
	/// Gets the singleton instance of this GKExtension component
	/// </summary>
	public static GKExtension Instance { get {
			// Looking for the singleton in Unity engine
			if (instance == null) {
				// Found lazily the first time anything asks, including a native callback, and
				// initialized straight away. A destroyed component also compares equal to null, so
				// a later access searches again.
				instance = (GKExtension)FindObjectOfType(typeof(GKExtension));
				if (instance == null) {
					Debug.Log("[GKExtension] You must have one instance of iPhoneEnhacement component");
					// Without the component this logs, pauses the editor and returns null; the
					// static callbacks need one in the scene.
					Debug.Break();
					return null;
				}
				instance.Initialize();
			}
			return instance;
		} }
	
	/// <summary>
	/// Check if this class was initialize
	/// </summary>
	/// <returns>
	/// True if this class was initialized
	/// </returns>
	public bool Initialized { get { return this.initialized; } }
	
	/// <summary>
	/// Starting the GKExtension manager...
	/// </summary>
	public void Start () {
		// Instance may already have initialized this; the flag makes the repeat a no-op.
		Initialize();
	}
	
	/// <summary>
	/// Initialize all plugins features
	/// </summary>
	/// <returns>
	/// True if initialized.
	/// </returns>
	public bool Initialize () {
		
		// Logs on every call, including the early return when already initialized.
		Debug.Log("INIT");
		
		// We check if we are initialized
		if (initialized == true)
			return true;
			
		// A failed native setup leaves initialized false, so the next call retries it.
		try {
			// Connecting GKExtension native code with Unity engine callback functions
			this.initialized = nativeInitializeGKExtension(this);
		} catch(Exception e) {
			Debug.Log("[GKExtension] " + e.ToString());
			this.initialized = false;
		}
		
		return this.initialized;
	}
	
	/// <summary>
	/// Start Gaming Networking: it will start sending and receiving data via the Bluetooth or WiFi connection.
	/// </summary>
	/// <param name='serverMode'>
	/// If true, the game will start a network server and GameKit will inform you with the PeerEvents when new peers are available. E.g. To create a local multiplayer game, set this value to true on one of the devices.
	/// If false, this device will start a browser where it will try to find an available server.
	/// </param>
	/// <param name='autoAction'>
	/// If true, it will accept all invitations and connect without asking for visual confirmation.
	/// If false, iOS will ask the user if he accepts the connection request.
	/// </param>
	public void StartNetworking (bool serverMode, bool autoAction) {
		nativeStartNetworking(serverMode, autoAction);	
	}

	/// <summary>
	/// Broadcast the specified data and reliable.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	/// <param name='length'>
	/// Length.
	/// </param>
	/// <param name='reliable'>
	/// Reliable.
	/// </param>
	public void BroadcastData(byte[] data, int length, bool reliable) {
		nativeBroadcastData(data, length, reliable);
	}
	
	/// <summary>
	/// Accepts the play invitation.
	/// </summary>
	/// <param name='peerID'>
	/// Peer identifier
	/// </param>
	public void AcceptConnection (string peerID) {
		nativeAcceptConnection(peerID);
	}

	/// <summary>
	/// Denies the play invitation
	/// </summary>
	/// <param name='peerID'>
	/// True if the invitation this peer identified by the peerID
	/// </param>
	public void DenyConnection (string peerID) {
		nativeDenyConnection(peerID);	
	}
	
	/// <summary>
	/// Return the list of peer Id that are available for connect
	/// </summary>
	/// <returns>
	/// The available peers Id
	/// </returns>
	public string[] AvailablePeers() {
		// The native side hands a NULL-terminated array of C strings.
		IntPtr list = nativeAvailablePeers();
		List<string> peers = new List<string>();
		IntPtr peer;
		while ((peer = Marshal.ReadIntPtr(list, peers.Count * IntPtr.Size)) != IntPtr.Zero) {
			peers.Add(Marshal.PtrToStringAnsi(peer));
		}
		return peers.ToArray();
	}

	/// <summary>
	/// Disconnect from the peer
	/// </summary>
	public void Disconnect() {
		nativeDisconnect();
	}

	/// <summary>
	/// Gets the peer name from its Id
	/// </summary>
	/// <returns>
	/// The peer name
	/// </returns>
	/// <param name='peerID'>
	/// Peer identifier
	/// </param>
	public string DisplayName(string peerID) {
		return nativeDisplayName(peerID);
	}
	
	/// <summary>
	/// Connects to a peer
	/// </summary>
	/// <param name='peerID'>
	/// Peer identifier
	/// </param>
	public void ConnectTo (string peerID) {
		nativeConnectTo(peerID);
	}
	
	#region Unity to GKExtension: Call-backs

	/// <summary>
	/// Raises the data received event.
	/// </summary>
	public static void OnDataReceived(byte[] data) {
		// Handlers run only when someone subscribed; with none the event is dropped.
		if ( Instance.dataReceived != null )
			Instance.dataReceived(data);
	}

	/// <summary>
	/// Raises the peer available event.
	/// </summary>
	public static void OnPeerAvailable(string peerID) {
		if ( Instance.peerAvailable != null )
			Instance.peerAvailable(peerID);
	}

	/// <summary>
	/// Raises the peer unavailable event.
	/// </summary>
	public static void OnPeerUnavailable(string peerID) {
		if ( Instance.peerUnavailable != null )
			Instance.peerUnavailable(peerID);
	}

	/// <summary>
	/// Raises the peer connected event.
	/// </summary>
	public static void OnPeerConnected(string peerID) {
		if ( Instance.peerConnected != null )
			Instance.peerConnected(peerID);
	}

	/// <summary>
	/// Raises the peer disconnected event.
	/// </summary>
	public static void OnPeerDisconnected(string peerID) {
		if ( Instance.peerDisconnected != null )
			Instance.peerDisconnected(peerID);
	}

	/// <summary>
	/// Raises the connection requested event.
	/// </summary>
	public static void OnConnectionRequested(string peerID) {
		if ( Instance.connectionRequested != null )
			Instance.connectionRequested(peerID);
	}

	/// <summary>
	/// Raises the connection failed event.
	/// </summary>
	public static void OnConnectionFailed(string peerID) {
		if ( Instance.connecionFailed != null )
			Instance.connecionFailed(peerID);
	}

	/// <summary>
	/// Raises the session lost event.
	/// </summary>
	public static void OnSessionLost() {
		if ( Instance.sessionLost != null )
			Instance.sessionLost();
	}
	
	#endregion
}
