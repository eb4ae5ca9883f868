/// <summary>
/// The confirmation before a war.
/// </summary>
public class TWarConfirmManager : TPanelManager<TWarConfirmManager, MWarConfirmUI>
{
	protected override string BundleName
	{
		get { return CBundle.WarConfirm; }
	}

	protected override string PrefabName
	{
		get { return "WarConfirm"; }
	}
}
