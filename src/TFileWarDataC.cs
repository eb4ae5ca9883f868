/// <summary>
/// A war of the war table: its name and the energy it takes.
/// </summary>
public class TFileWarDataC
{
	public int ID;
	public int NameID;
	public int ENG;
}
