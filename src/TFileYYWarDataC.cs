/// <summary>
/// A war of the YY (material) war table: energy, reputation limit, money cost and the main war
/// it belongs to.
/// </summary>
public class TFileYYWarDataC
{
	public int ID;
	public int NameID;
	public int ENG;
	public uint RLM;
	public int NMN;
	public int MWN;
}
