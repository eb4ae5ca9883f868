// Part of the game server stand-in: one connected game and the player it logged in as.
using System;
using System.Net.Sockets;

public class TServerClient
{
	public readonly Socket mSocket;
	public TServerPlayer mPlayer;

	public TServerClient(Socket iSocket)
	{
		mSocket = iSocket;
	}

	/// <summary>
	/// Sends the fields pushed on this thread's TPacket as the message (iAct, iMsg).
	/// </summary>
	public void Send(EClient2Act iAct, byte iMsg)
	{
		byte[] aFrame = TPacket.Pack((byte)iAct, iMsg);
		try
		{
			lock (mSocket)
				mSocket.Send(aFrame);
		}
		catch (Exception)
		{
		}
	}

	public void Close()
	{
		try { mSocket.Close(); } catch (Exception) { }
	}
}
