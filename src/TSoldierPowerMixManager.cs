/// <summary>
/// The power mix screen (mMixProUI): a soldier, its sub soldiers and the material it needs.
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
