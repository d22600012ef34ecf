using UnityEngine;

/**
 * The delegates that are used to wire callback methods.
 *
 * @param peerID The peerID of the peer that has initiated the call.
 */
public delegate void PeerEventHandler( string peerID );
/// <summary>
/// Receives a raw data message from a peer.
/// </summary>
public delegate void DataReceivedHandler( byte[] data );
/// <summary>
/// Callback with no arguments for events that carry no data.
/// </summary>
public delegate void SimpleEventHandler();
