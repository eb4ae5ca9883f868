/// <summary>
/// A siege war: the next siege war after it and the names of its main and second war.
/// </summary>
public class TFilePushWarDataC
{
	public int ID;
	public int NID;
	public int MWarNameID;
	public int SWarNameID;
}
