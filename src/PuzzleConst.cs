using UnityEngine;

/// <summary>
/// The battle's switches: the war settings in force, and the automatic play and clear state;
/// and its sizes and the places of its numbers, lights and 3D models.
/// </summary>
public static class PuzzleConst
{
	/// <summary>Enemies a battle holds at most.</summary>
	public const int MaxEmeny = 5;
	/// <summary>The parts a continued attack is shown in, and the labels for them.</summary>
	public const int PvPContinueAtk = 3;
	public const int MaxContinueAtkArray = 3;
	/// <summary>How many of each element the auto play clears in a round: one match.</summary>
	public const int AutoEleNum = 3;

	/// <summary>The numbers' colours by element (ePuzzleElement).</summary>
	public static readonly Color[] EleColor = { Color.white, Color.red, Color.blue, Color.green, Color.yellow, new Color(0.6f, 0.2f, 0.8f, 1f) };

	public static readonly Vector3 HitNumScale = new Vector3(30f, 30f, 1f);
	public static readonly Vector3 MainHitScale = new Vector3(30f, 30f, 1f);
	public static readonly Vector3 SubHitScale = new Vector3(20f, 20f, 1f);
	public static readonly Vector3 MainHitPos = new Vector3(0f, 40f, -1f);
	public static readonly Vector3 SubHitPos = new Vector3(0f, 20f, -1f);
	public static readonly Vector3 JumpHitOrigPos = new Vector3(0f, 40f, -1f);
	public static readonly Vector3 JumpHitJumpPos = new Vector3(0f, 70f, -1f);
	public static readonly Vector3 JPMainHitPos = new Vector3(0f, 120f, -1f);
	public static readonly Vector3 JPSubHitPos = new Vector3(0f, 100f, -1f);
	public static readonly Vector3 JPJumpHitOrigPos = new Vector3(0f, 120f, -1f);
	public static readonly Vector3 JPJumpHitJumpPos = new Vector3(0f, 150f, -1f);

	/// <summary>Where each weapon type's light shows on the button (ePuzzleWeapType).</summary>
	public static readonly Vector3[] PvPWeapLightPos = new Vector3[8];
	/// <summary>The 3D models' places, turns and touch boxes by team slot.</summary>
	public static readonly Vector3[] JPPetPos = new Vector3[6];
	public static readonly Vector3[] JPPetRot = new Vector3[6];
	public static readonly Vector3[] JPPetBoxPos = new Vector3[6];

	public static bool Is3DFightNPC;
	public static bool IsEleChange;
	public static bool IsFlashLight;
	public static bool IsWeaponLight;
	public static bool IsCutePic;
	public static bool IsWeatherOpen;

	/// <summary>Wars left to clear automatically; 0 for none.</summary>
	public static int PvEAutoClearStage;
	public static bool SiegePvEAuto;
	public static bool SiegePvEAutoWithFriend;
	public static bool VipBuyClearStage;
	/// <summary>The time (Time.time) when the VIP clear can be used again.</summary>
	public static float ClearStageTime;
}
