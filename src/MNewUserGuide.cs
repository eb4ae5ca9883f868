using UnityEngine;

/// <summary>
/// The new player's guide: the step reached, the teaching hint it shows and the tutorial panel.
/// </summary>
public class MNewUserGuide : MonoBehaviour
{
	public enum NewUserGuideStep
	{
		None = 0,
		Lobby_WaitToBattleStep_3,
		War_Step_Run2_6,
	}

	public static MNewUserGuide Self;

	public NewUserGuideStep mStep;

	void Awake()
	{
		Self = this;
	}

	/// <summary>
	/// Builds the tutorial panel, which shows itself once the lobby is up.
	/// </summary>
	void Start()
	{
		MGameSys.DoStartCoroutine(TNewbieTeachMgr.Init());
	}

	void OnDestroy()
	{
		if (Self == this)
			Self = null;
	}

	public void HideTeachUI()
	{
		TNewbieTeachMgr.Self.mUI.UnShowNoviceTeachWithoutAnim();
	}
}
