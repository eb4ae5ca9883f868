/// <summary>
/// The war screen.
/// </summary>
public class TMainWarUIManager : TPanelManager<TMainWarUIManager, MMainWarUI>
{
	protected override string BundleName
	{
		get { return CBundle.MainWar; }
	}

	protected override string PrefabName
	{
		get { return "MainWar"; }
	}

	/// <summary>
	/// True returns the screen to the war view through ToMainWar; false hides it through UnShow.
	/// </summary>
	public void Visible(bool iVisible)
	{
		if (iVisible)
			mUI.ToMainWar();
		else
			mUI.UnShow();
	}
}
