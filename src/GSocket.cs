using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The TCP link to the game server at CSystem's address: Link connects in the background, Update
/// (each frame) finishes the connect, reads what arrived and dispatches each whole message;
/// SendMsg frames the packet written since Clear and sends it.
/// </summary>
public static class GSocket
{
	static Socket sSocket;
	static Task sConnecting;
	static readonly List<byte> sReceived = new List<byte>();
	static readonly byte[] sReadBuffer = new byte[8192];
	/// <summary>The request that found no link, sent once the login is back.</summary>
	static byte[] sWaiting;

	public static void Initialization()
	{
		sReceived.Clear();
	}

	public static void Finalization()
	{
		Disconnect();
	}

	/// <summary>
	/// Starts connecting; Update logs in once it is through, or tells the overlay it failed.
	/// </summary>
	public static void Link()
	{
		Disconnect();
		sSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		sSocket.NoDelay = true;
		sConnecting = sSocket.ConnectAsync(CSystem.sServerIP, CSystem.sServerPort);
	}

	public static void ReConnect()
	{
		Link();
	}

	/// <summary>
	/// What follows a new link: the login.
	/// </summary>
	public static void HandleAfterLink()
	{
		GMsgLogin.Send_Login_Msg();
	}

	public static void Clear()
	{
		TPacket.Clear();
	}

	public static void SendMsg(byte iAct, byte iMsg)
	{
		byte[] aFrame = TPacket.Pack(iAct, iMsg);
		if (!GSocketMsg.sIsConnect)
		{
			Debug.Log("GSocket: not connected, " + iAct + "/" + iMsg + " waits for the link");
			sWaiting = aFrame;
			return;
		}
		Send(aFrame);
	}

	static void Send(byte[] iFrame)
	{
		try
		{
			sSocket.Send(iFrame);
		}
		catch (Exception aEx)
		{
			Debug.Log("GSocket: send failed: " + aEx.Message);
			sWaiting = iFrame;
			Disconnect();
		}
	}

	/// <summary>
	/// After a login: the overlay's retries are over; a request that waited for the link is sent,
	/// and the overlay waits for its answer alone.
	/// </summary>
	public static void SendWaiting()
	{
		TConnectManager.Self.Close();
		if (sWaiting == null)
			return;
		byte[] aFrame = sWaiting;
		sWaiting = null;
		TConnectManager.Self.Open(true);
		Send(aFrame);
	}

	public static void Update()
	{
		if (sConnecting != null && sConnecting.IsCompleted)
		{
			bool aOk = sConnecting.Status == TaskStatus.RanToCompletion;
			sConnecting = null;
			if (aOk)
			{
				GSocketMsg.sIsConnect = true;
				sReceived.Clear();
				HandleAfterLink();
			}
			else
			{
				Debug.Log("GSocket: link failed");
				Disconnect();
				if (TConnectManager.Self != null && TConnectManager.Self.mUI != null)
					TConnectManager.Self.mUI.LinkFail();
			}
		}
		if (!GSocketMsg.sIsConnect)
			return;
		try
		{
			while (sSocket != null && sSocket.Available > 0)
			{
				int aCount = sSocket.Receive(sReadBuffer);
				for (int i = 0; i < aCount; i++)
					sReceived.Add(sReadBuffer[i]);
			}
			if (sSocket != null && sSocket.Poll(0, SelectMode.SelectRead) && sSocket.Available == 0)
			{
				Debug.Log("GSocket: the server closed the link");
				Disconnect();
			}
		}
		catch (Exception aEx)
		{
			Debug.Log("GSocket: read failed: " + aEx.Message);
			Disconnect();
		}
		TNetMsg aMsg;
		while (TPacket.Unpack(sReceived, out aMsg))
			GSocketMsg.Dispatch(ref aMsg);
	}

	public static void Disconnect()
	{
		GSocketMsg.sIsConnect = false;
		sConnecting = null;
		if (sSocket != null)
		{
			try
			{
				sSocket.Close();
			}
			catch (Exception)
			{
			}
			sSocket = null;
		}
	}
}
