// Stand-in for the game's server, not the real one: a plain program on CSystem's address
// (127.0.0.1 and its ports) that reads the messages GSocket sends, in the one packet format
// TPacket and TNetMsg define, and answers each with a plain reply built from the request and a
// small in-memory world. Its web side answers the few URLs the game fetches.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public partial class GameServer
{
	public delegate void THandler(TServerClient iClient, ref TNetMsg iMsg);

	public readonly TServerWorld mWorld = new TServerWorld();
	/// <summary>The version the web side tells the game is the newest.</summary>
	public string mNewVersion = DefineCenter.sCheckBundleVer;
	/// <summary>What the server status URL answers: 1 running, 0 full, 2 under maintenance.</summary>
	public string mStatus = "1";

	readonly Dictionary<int, THandler> mHandlerDic = new Dictionary<int, THandler>();
	readonly List<TServerClient> mClientList = new List<TServerClient>();
	TcpListener mListener;
	HttpListener mWeb;
	Thread mAcceptThread;
	Thread mWebThread;

	public GameServer()
	{
		AddLogin();
		AddCommon();
		AddFriend();
		AddChat();
		AddStore();
		AddShop();
		AddPVP();
		AddSoldier();
		AddWar();
		AddGift();
		AddEvent();
	}

	void Add(EClient2Act iAct, byte iMsg, THandler iHandler)
	{
		mHandlerDic[((int)iAct << 8) | iMsg] = iHandler;
	}

	/// <summary>
	/// Listens on CSystem's address and ports.
	/// </summary>
	public void Start()
	{
		mListener = new TcpListener(IPAddress.Parse(CSystem.sServerIP), CSystem.sServerPort);
		mListener.Start();
		mAcceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer" };
		mAcceptThread.Start();
		mWeb = new HttpListener();
		mWeb.Prefixes.Add(CSystem.WebRoot);
		mWeb.Start();
		mWebThread = new Thread(WebLoop) { IsBackground = true, Name = "GameServerWeb" };
		mWebThread.Start();
	}

	public void Stop()
	{
		try { mListener.Stop(); } catch (Exception) { }
		try { mWeb.Close(); } catch (Exception) { }
		lock (mClientList)
		{
			foreach (TServerClient aClient in mClientList)
				aClient.Close();
			mClientList.Clear();
		}
	}

	public TServerClient[] Clients
	{
		get { lock (mClientList) return mClientList.ToArray(); }
	}

	void AcceptLoop()
	{
		try
		{
			while (true)
			{
				Socket aSocket = mListener.AcceptSocket();
				TServerClient aClient = new TServerClient(aSocket);
				lock (mClientList)
					mClientList.Add(aClient);
				new Thread(() => ClientLoop(aClient)) { IsBackground = true, Name = "GameServerClient" }.Start();
			}
		}
		catch (Exception)
		{
		}
	}

	void ClientLoop(TServerClient iClient)
	{
		List<byte> aReceived = new List<byte>();
		byte[] aBuffer = new byte[8192];
		try
		{
			while (true)
			{
				int aCount = iClient.mSocket.Receive(aBuffer);
				if (aCount <= 0)
					break;
				for (int i = 0; i < aCount; i++)
					aReceived.Add(aBuffer[i]);
				TNetMsg aMsg;
				while (TPacket.Unpack(aReceived, out aMsg))
					Handle(iClient, ref aMsg);
			}
		}
		catch (Exception)
		{
		}
		lock (mClientList)
			mClientList.Remove(iClient);
		iClient.Close();
	}

	void Handle(TServerClient iClient, ref TNetMsg iMsg)
	{
		THandler aHandler;
		if (!mHandlerDic.TryGetValue((iMsg.Act << 8) | iMsg.Msg, out aHandler))
			return;
		lock (mWorld)
			aHandler(iClient, ref iMsg);
	}
}
