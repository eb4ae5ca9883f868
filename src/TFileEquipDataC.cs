/// <summary>
/// An equipment kind of the equipment table: its name, stars and rank.
/// </summary>
public class TFileEquipDataC
{
	public int ID;
	public int NameID;
	public int StarLv;
	public int Status;
}
