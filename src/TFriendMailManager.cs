/// <summary>
/// The friend requests received.
/// </summary>
public class TFriendMailManager : TPanelManager<TFriendMailManager, MFriendMailUI>
{
	protected override string BundleName
	{
		get { return CBundle.FriendMail; }
	}

	protected override string PrefabName
	{
		get { return "FriendMail"; }
	}
}
