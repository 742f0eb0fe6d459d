// Stand-in for the Photon networking SDK (PUN classic) that src calls: the stream that the transform
// view controls write to and read from, the message info they are handed, and the network script of
// the character that CharToUIProjectorInstantiator reads. No server is reached: whoever holds a
// stream passes it from the writing side to the reading side.
using System.Collections.Generic;
using UnityEngine;

public class PhotonStream
{
	readonly Queue<object> values = new Queue<object>();

	public PhotonStream(bool write) { isWriting = write; }

	/// <summary>True on the side that sends; set false to hand the stream to the side that receives.</summary>
	public bool isWriting { get; set; }

	public void SendNext(object value) { values.Enqueue(value); }

	// What was sent, in the order it was sent.
	public object ReceiveNext() { return values.Dequeue(); }
}

public struct PhotonMessageInfo { }

// The network script of a player's character.
public class ThirdPersonNetworkVik : MonoBehaviour
{
	/// <summary>Whether the local player owns this character; no network sets it here.</summary>
	public bool isMineBoolean;
}
