/// <summary>
/// The battle's switches: the war settings in force, and the automatic play and clear state.
/// </summary>
public static class PuzzleConst
{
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
