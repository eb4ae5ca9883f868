/// <summary>
/// A soldier a war gave.
/// </summary>
public struct TMissonResultItem
{
	public ushort ID;
	public byte LV;
}
