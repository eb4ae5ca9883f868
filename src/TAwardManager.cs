/// <summary>
/// The award list.
/// </summary>
public class TAwardManager : TPanelManager<TAwardManager, MAwardUI>
{
	protected override string BundleName
	{
		get { return CBundle.Award; }
	}

	protected override string PrefabName
	{
		get { return "Award"; }
	}
}
