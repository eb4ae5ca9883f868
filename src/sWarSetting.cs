/// <summary>
/// The saved battle settings; mWarSet is false until defaults have been chosen.
/// </summary>
public struct sWarSetting
{
	public bool mWarSet;
	public bool mThreeEliminatePlay;
	public bool mIs3DFightNPC;
	public bool mNPCSpecialEffect;
	public bool mWeaponSpecialEffect;
	public bool mCutePicEff;
}
