using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the game between its scenes: the login, the lobby and the battle.
/// </summary>
public class MMapChanSys : MonoBehaviour
{
	public static MMapChanSys Self;

	public EScene mScene = EScene.Login;
	public ePuzzleMode mMode = ePuzzleMode.PvE;

	void Awake()
	{
		Self = this;
		name = GetType().Name;
	}

	/// <summary>
	/// Asks for the newest version (a newer one offers the update), then connects to the server;
	/// the login follows the link, and its answer goes to the lobby.
	/// </summary>
	public IEnumerator ToLogin()
	{
		yield return MGameSys.DoStartCoroutine(MGameSys.Self.GetNewVersion());
		mScene = EScene.Login;
		MGameSys.Self.LoadingIsOpen(true, eLoadAnimState.Normal);
		yield return MGameSys.DoStartCoroutine(TConnectManager.Init());
		TConnectManager.Self.Open(true, 0);
		GSocket.Link();
	}

	/// <summary>
	/// Builds the lobby (its map, its NPCs and the main menu) and opens it once the welcome screen
	/// (the day's login award) is done; a player still in the tutorial gets the new user's guide.
	/// </summary>
	public IEnumerator ToLobby()
	{
		MGameSys.Self.LoadingIsOpen(true, eLoadAnimState.Normal);
		if (TSoldierPicManager.Self == null)
			TSoldierPicManager.Self = new TSoldierPicManager();
		if (!GMark.Is(GManData.mPlayer.GameMark, 1) && MNewUserGuide.Self == null)
			new GameObject("NewUserGuide").AddComponent<MNewUserGuide>();
		yield return MGameSys.DoStartCoroutine(MLobbyMap.Init());
		yield return MGameSys.DoStartCoroutine(MNpcManager.Init());
		yield return MGameSys.DoStartCoroutine(TMainUIManger.Init());
		mScene = EScene.Lobby;
		MGameSys.Self.LoadingIsOpen(false, eLoadAnimState.Normal);
		yield return MGameSys.DoStartCoroutine(TWelcomeManager.Init());
		TMainUIManger.Self.mUI.ToLobby();
	}

	/// <summary>
	/// Leaves the lobby for the battle of mMode.
	/// </summary>
	public IEnumerator ToGame()
	{
		mScene = EScene.Game;
		yield return MGameSys.DoStartCoroutine(Puzzle.Init());
	}
}
