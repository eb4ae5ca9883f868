/// <summary>
/// The equipment list's screen (MToolListUI), built from its bundle.
/// </summary>
public class TToolListManager : TPanelManager<TToolListManager, MToolListUI>
{
	protected override string BundleName
	{
		get { return CBundle.ToolList; }
	}

	protected override string PrefabName
	{
		get { return "ToolList"; }
	}
}
