/// <summary>
/// A soldier kind of the monster table: name, stars, leadership cost, price and its battle values.
/// </summary>
public class TFileMonsterDataC
{
	public int ID;
	public int NameID;
	public int STAR;
	/// <summary>The element (ePuzzleElement).</summary>
	public int EME;
	public int GVR;
	public int MCN;
	/// <summary>Attack, HP and recovery of the kind at level 1.</summary>
	public int ATK;
	public int HP;
	public int RHP;
	/// <summary>The kind (ePuzzleNpcKind).</summary>
	public int KIND;
	/// <summary>Sub element (ePuzzleElement), camp, sex and weapon type.</summary>
	public int SELE;
	public int CAMP;
	public int SEX;
	public int WEAP;
	/// <summary>Sub element attack and defence at level 1.</summary>
	public int SATK;
	public int DEF;
	/// <summary>The skill it uses in battle and its leader skill (skill table ids, 0 for none).</summary>
	public int SKILL;
	public int LSKILL;
}
