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
}
