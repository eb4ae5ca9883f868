using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the tests that run the whole game: every static of the game and its stand-ins is put
/// back as it was before any test ran, saves go to a fresh folder, and the game and its server
/// stand-in run on free ports of this machine.
/// </summary>
public abstract class GameTest : Scene
{
	static List<KeyValuePair<FieldInfo, object>> sStatics;

	protected GameServer mServer;
	protected readonly string mSaveDir;

	protected GameTest()
	{
		RestoreStatics();
		Engine.Reset();
		Debug.Lines.Clear();
		CSystem.sServerPort = FreePort();
		CSystem.sWebPort = FreePort();
		mSaveDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		CSystem.SaveLoadPath = XmlSaveLoadSet.mPath = mSaveDir;
	}

	public override void Dispose()
	{
		Engine.Quit();
		if (mServer != null) mServer.Stop();
		if (Directory.Exists(mSaveDir)) Directory.Delete(mSaveDir, true);
		base.Dispose();
	}

	static void RestoreStatics()
	{
		string[] aNames = { "Game", "NGUI", "Plugins", "Example", "UnityEngine" };
		if (sStatics == null)
		{
			sStatics = new List<KeyValuePair<FieldInfo, object>>();
			HashSet<Type> aTypes = new HashSet<Type>();
			foreach (Assembly aAsm in aNames.Select(Assembly.Load))
				foreach (Type aType in aAsm.GetTypes())
					for (Type aBase = aType; aBase != null && aBase != typeof(object); aBase = aBase.BaseType)
						aTypes.Add(aBase);
			foreach (Type aType in aTypes)
				{
					if (aType.ContainsGenericParameters) continue;
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(aType.TypeHandle);
					foreach (FieldInfo aField in aType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!aField.IsInitOnly && !aField.IsLiteral)
							sStatics.Add(new KeyValuePair<FieldInfo, object>(aField, aField.GetValue(null)));
				}
		}
		foreach (KeyValuePair<FieldInfo, object> aPair in sStatics)
			aPair.Key.SetValue(null, aPair.Value);
	}

	protected static int FreePort()
	{
		TcpListener aListener = new TcpListener(IPAddress.Loopback, 0);
		aListener.Start();
		int aPort = ((IPEndPoint)aListener.LocalEndpoint).Port;
		aListener.Stop();
		return aPort;
	}

	/// <summary>
	/// Quits the game and starts it again on the same server and saves, as a player does.
	/// </summary>
	protected void Restart()
	{
		int aPort = CSystem.sServerPort, aWebPort = CSystem.sWebPort;
		int aClients = mServer.Clients.Length;
		Engine.Quit();
		RunUntil(() => mServer.Clients.Length < aClients);
		RestoreStatics();
		Debug.Lines.Clear();
		CSystem.sServerPort = aPort;
		CSystem.sWebPort = aWebPort;
		CSystem.SaveLoadPath = XmlSaveLoadSet.mPath = mSaveDir;
		StartGame();
	}

	protected void StartServer()
	{
		mServer = new GameServer();
		// Ten in the morning, outside the lobby's timed events, unless a test sets its own time.
		mServer.mTimeOffset = DateTime.Today.AddHours(10) - DateTime.Now;
		mServer.Start();
	}

	/// <summary>
	/// Runs frames until the condition holds, giving the sockets real time between frames: more
	/// while the connection overlay waits for an answer, so a busy machine does not run its
	/// timeout out before the server has answered.
	/// </summary>
	protected static void RunUntil(Func<bool> iDone, int iMaxFrames = 3000)
	{
		for (int i = 0; i < iMaxFrames && !iDone(); i++)
		{
			Engine.Frame();
			bool aWaiting = TConnectManager.Self != null && TConnectManager.Self.mUI != null && TConnectManager.Self.mUI.gameObject.activeSelf;
			System.Threading.Thread.Sleep(aWaiting ? 10 : 1);
		}
		if (!iDone()) throw new TimeoutException("the game did not get there: " + Host.Show() + string.Join("\n", Debug.Errors));
	}

	/// <summary>
	/// Starts the server stand-in and the game of a player past the tutorial who has had the day's
	/// login award, and waits for the lobby.
	/// </summary>
	protected void StartToLobby()
	{
		StartServer();
		TServerPlayer aPlayer = mServer.mWorld.AddPlayer(CSystem.cDeviceUniqueIdentifier, null, 20);
		aPlayer.mPassword = CSystem.cDeviceUniqueIdentifier.Reverse();
		aPlayer.mData.GameMark = 2;
		aPlayer.mAwardDay = DateTime.Today;
		StartGame();
	}

	/// <summary>
	/// Starts the game and waits until the lobby stands idle, its buttons out; the day's login
	/// award, when it shows first, is closed with a tap as a player does.
	/// </summary>
	protected static void StartGame()
	{
		Host.Start();
		RunUntil(() => LoginAwardShown() ? !Host.Click("DayAward") : TMainUIManger.Self != null && TMainUIManger.Self.mUI != null
			&& MMapChanSys.Self.mScene == EScene.Lobby && !TMainUIManger.Self.mUI.mGreenBar.gameObject.activeSelf);
	}

	protected static bool LoginAwardShown()
	{
		return TLoginAwardManager.Self != null && TLoginAwardManager.Self.mUI != null && TLoginAwardManager.Self.mUI.transform.parent != null
			&& TLoginAwardManager.Self.mUI.gameObject.activeSelf;
	}

	/// <summary>
	/// The text shown at the path, without its colour tags.
	/// </summary>
	protected static string Text(string iPath)
	{
		GameObject aObj = Host.Find(iPath);
		if (aObj == null) return null;
		UILabel aLabel = aObj.GetComponents<UILabel>().FirstOrDefault();
		TextMesh aMesh = aObj.GetComponents<TextMesh>().FirstOrDefault();
		string aText = aLabel != null ? aLabel.text : aMesh != null ? aMesh.text : null;
		return aText == null ? null : System.Text.RegularExpressions.Regex.Replace(aText, "<[^>]*>", string.Empty);
	}
}
