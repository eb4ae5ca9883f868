/// <summary>
/// One soldier card of a list: the soldier's serial, its kind and whether it is in a team.
/// </summary>
public struct TIconInfo
{
	public uint Serial;
	public ushort ID;
	public bool IsUse;
}
