/// <summary>
/// A war's bonus: the war, the money and experience it gave and the soldiers.
/// </summary>
public struct TMissonResultSave
{
	public int WID;
	public int MN;
	public int EXP;
	public TMissonResultItem[] ITAy;
}
