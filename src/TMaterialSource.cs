/// <summary>
/// Where a material drops: up to two sources (1 a YY war, 2 a special war, 3 a stronghold, 4
/// elsewhere), with each war's id and name.
/// </summary>
public struct TMaterialSource
{
	public int MaterialID;
	public int[] Source;
	public int[] WarID;
	public int[] WarNameID;
}
