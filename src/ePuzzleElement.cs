/// <summary>
/// A soldier's element; in this order the text table names them (200004 on) and the element
/// buffs count them (308 + element).
/// </summary>
public enum ePuzzleElement
{
	None = 0,
	Fire,
	Water,
	Wood,
	Bright,
	Dark,
}
