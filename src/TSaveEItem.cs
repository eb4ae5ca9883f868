/// <summary>
/// A piece of equipment the player owns.
/// </summary>
public struct TSaveEItem
{
	public int ID;
	public byte Lv;
}
