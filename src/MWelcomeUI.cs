using System.Collections;

/// <summary>
/// The welcome screen: while the day's login award shows, the lobby stays in the welcome state.
/// </summary>
public class MWelcomeUI : MBaseUI
{
	/// <summary>
	/// Shows the login award when the login told a day count (one is due), and waits until it is
	/// closed.
	/// </summary>
	public IEnumerator ShowLoginAwardUI()
	{
		if (GManData.mLogitAward <= 0)
			yield break;
		TMainUIManger.sLobbyState = eLobby.Welcome;
		yield return MGameSys.DoStartCoroutine(TLoginAwardManager.Init());
		TLoginAwardManager.Self.mUI.Show();
		while (TLoginAwardManager.Self != null)
			yield return true;
	}

	/// <summary>
	/// Frees the closed login award and leaves the welcome state.
	/// </summary>
	public IEnumerator FreeLoginAwardUI()
	{
		yield return MGameSys.DoStartCoroutine(TLoginAwardManager.Free());
		TMainUIManger.sLobbyState = eLobby.None;
	}
}
