using System.Collections;
using UnityEngine;

/// <summary>
/// The soldier menu: it leads to the team editors, the power mix and the tool list.
/// </summary>
public class MSoldierMenuUI : MBaseUI
{
	public override void Init()
	{
	}

	public void TeamBuildBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenPanel(TTeamBuildManager.Init()));
	}

	public void PVPTeamBuildBtnEvent()
	{
		MGameSys.DoStartCoroutine(OpenPanel(TPVPTeamBuildManager.Init()));
	}

	public void PowerMixBtnEvent()
	{
	}

	public void ToolBtnEvent()
	{
	}

	IEnumerator OpenPanel(IEnumerator iInit)
	{
		yield return MGameSys.DoStartCoroutine(iInit);
	}
}
