/// <summary>
/// A soldier as another player has it: kind, level, skill level, weapon, marks, the points
/// added by training and its equipment.
/// </summary>
public struct TFMonsterData
{
	public int ID;
	public byte LV;
	public byte SkillLV;
	public int FWP;
	public byte EMK;
	public byte Mark;
	public int HPPlus;
	public int AtkPlus;
	public int RevPlus;
	public TSaveEItem[] EDataAy;

	public TFMonsterData(int iID, byte iLV, byte iSkillLV, int iFWP, byte iEMK, byte iMark, int iHPPlus, int iAtkPlus, int iRevPlus)
	{
		ID = iID;
		LV = iLV;
		SkillLV = iSkillLV;
		FWP = iFWP;
		EMK = iEMK;
		Mark = iMark;
		HPPlus = iHPPlus;
		AtkPlus = iAtkPlus;
		RevPlus = iRevPlus;
	}
}
