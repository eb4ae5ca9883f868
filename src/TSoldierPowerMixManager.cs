/// <summary>
/// The power mix screen; mMixProUI is its material panel.
/// </summary>
public class TSoldierPowerMixManager : TPanelManager<TSoldierPowerMixManager, MSoldierPowerMixProUI>
{
	protected override string BundleName
	{
		get { return CBundle.PowerMix; }
	}

	protected override string PrefabName
	{
		get { return "PowerMix"; }
	}

	public MSoldierPowerMixProUI mMixProUI
	{
		get { return mUI; }
	}
}
