using System.Collections;

/// <summary>
/// The tutorial panel.
/// </summary>
public class MNewbieTeachUI : MBaseUI
{
	/// <summary>
	/// Shows the panel once the lobby is up.
	/// </summary>
	public new IEnumerator Init()
	{
		while (MMapChanSys.Self.mScene != EScene.Lobby)
			yield return true;
		Show();
	}

	public void UnShowNoviceTeachWithoutAnim()
	{
		gameObject.SetActive(false);
	}
}
