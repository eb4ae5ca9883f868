/// <summary>
/// A soldier of a team that a PVP or boss fight starts with: its kind and level.
/// </summary>
public struct TPushFightHum
{
	public int ID;
	public byte LV;
}
