/// <summary>
/// The team editor.
/// </summary>
public class TTeamBuildManager : TPanelManager<TTeamBuildManager, MTeamBuildUI>
{
	protected override string BundleName
	{
		get { return CBundle.TeamBuild; }
	}

	protected override string PrefabName
	{
		// FinishData builds this prefab out of the loaded bundle, then hides it under the 2D
		// anchor.
		get { return "TeamBuild"; }
	}
}
