/// <summary>
/// The list of friends that can help in a war.
/// </summary>
public class TFriendHelpManager : TPanelManager<TFriendHelpManager, MFriendHelpUI>
{
	protected override string BundleName
	{
		get { return CBundle.FriendHelp; }
	}

	protected override string PrefabName
	{
		get { return "FriendHelp"; }
	}
}
