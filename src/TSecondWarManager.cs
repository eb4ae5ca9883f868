/// <summary>
/// The list of a main war's second wars.
/// </summary>
public class TSecondWarManager : TPanelManager<TSecondWarManager, MSecondWarUI>
{
	protected override string BundleName
	{
		get { return CBundle.SecondWar; }
	}

	protected override string PrefabName
	{
		get { return "SecondWar"; }
	}

	/// <summary>
	/// Shows the wars of iWarIDAy under the title; iKind tells which kind of war they are.
	/// </summary>
	public void Show(int[] iWarIDAy, string iTitle, int iKind)
	{
		mUI.mWarIDAy = iWarIDAy;
		mUI.mKind = iKind;
		mUI.mTitle = iTitle;
		mUI.gameObject.SetActive(true);
		MGameSys.DoStartCoroutine(mUI.SetWarList());
	}
}
