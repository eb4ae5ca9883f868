/// <summary>
/// A war's element rule (0 none, 1 only with element change off, 2 only with it on) and which
/// bonus-time count it adds to.
/// </summary>
public class TFileMissonBonusTimeC
{
	public int ID;
	public int ELE;
	public int UseIDX;
}
