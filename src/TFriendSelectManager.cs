/// <summary>
/// The helper choice before a siege war.
/// </summary>
public class TFriendSelectManager : TPanelManager<TFriendSelectManager, MFriendSelect>
{
	protected override string BundleName
	{
		get { return CBundle.FriendSelect; }
	}

	protected override string PrefabName
	{
		get { return "FriendSelect"; }
	}
}
