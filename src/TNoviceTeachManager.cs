/// <summary>
/// The novice award screen that the activity gift button opens.
/// </summary>
public class TNoviceTeachManager : TPanelManager<TNoviceTeachManager, MNoviceTeachUI>
{
	protected override string BundleName
	{
		get { return CBundle.NoviceTeach; }
	}

	protected override string PrefabName
	{
		get { return "NoviceTeach"; }
	}
}
