/// <summary>
/// A soldier kind of the monster table.
/// </summary>
public class TFileMonsterDataC
{
	public int ID;
	public int NameID;
	public int STAR;
	/// <summary>The element.</summary>
	public int EME;
	public int GVR;
	public int MCN;
	/// <summary>Attack, HP and recovery of the kind.</summary>
	public int ATK;
	public int HP;
	public int RHP;
	/// <summary>The kind's role, 1 to 5: attacker, tank, healer, mage, support.</summary>
	public int KIND;
}
