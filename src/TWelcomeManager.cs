using System.Collections;

/// <summary>
/// The welcome screen that the lobby opens with after a login.
/// </summary>
public class TWelcomeManager : TPanelManager<TWelcomeManager, MWelcomeUI>
{
	protected override string BundleName
	{
		get { return CBundle.Welcome; }
	}

	protected override string PrefabName
	{
		get { return "Welcome"; }
	}

	/// <summary>
	/// Builds the welcome screen once a game and returns when the day's login award it shows is
	/// closed; once built, it returns at once.
	/// </summary>
	public new static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		yield return MGameSys.DoStartCoroutine(TPanelManager<TWelcomeManager, MWelcomeUI>.Init());
		yield return MGameSys.DoStartCoroutine(Self.mUI.ShowLoginAwardUI());
	}
}
