/// <summary>
/// A soldier kind of the monster table: name, stars, leadership cost, price and its battle values.
/// </summary>
public class TFileMonsterDataC
{
	public int ID;
	public int NameID;
	public int STAR;
	public int GVR;
	public int MCN;
	/// <summary>Element and sub element (ePuzzleElement), camp, kind, sex and weapon type.</summary>
	public int ELE;
	public int SELE;
	public int CAMP;
	public int KIND;
	public int SEX;
	public int WEAP;
	/// <summary>Attack, sub element attack, HP and defence for each level.</summary>
	public int ATK;
	public int SATK;
	public int HP;
	public int DEF;
	/// <summary>The skill it uses in battle and its leader skill (skill table ids, 0 for none).</summary>
	public int SKILL;
	public int LSKILL;
}
