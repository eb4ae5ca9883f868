/// <summary>
/// The gacha menu.
/// </summary>
public class TKachaManager : TPanelManager<TKachaManager, MKachaUI>
{
	protected override string BundleName
	{
		get { return CBundle.Kacha; }
	}

	protected override string PrefabName
	{
		get { return "Kacha"; }
	}
}
