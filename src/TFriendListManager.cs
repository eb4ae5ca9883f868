/// <summary>
/// The friend list.
/// </summary>
public class TFriendListManager : TPanelManager<TFriendListManager, MFriendListUI>
{
	/// <summary>
	/// The bundle and prefab names the TPanelManager base is given for the friend list.
	/// </summary>
	protected override string BundleName
	{
		get { return CBundle.FriendList; }
	}

	protected override string PrefabName
	{
		get { return "FriendList"; }
	}
}
