using UnityEngine;

/// <summary>
/// The world boss screen.
/// </summary>
public class TBossManager : TPanelManager<TBossManager, MBossUI>
{
	public GameObject mFireWork;

	protected override string BundleName
	{
		get { return CBundle.Boss; }
	}

	protected override string PrefabName
	{
		get { return "Boss"; }
	}
}
