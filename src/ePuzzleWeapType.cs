/// <summary>
/// The kind of weapon a soldier fights with: unarmed, bow, sword, mace, halberd, great sword,
/// stave and orb.
/// </summary>
public enum ePuzzleWeapType
{
	un = 0,
	bow,
	sw,
	mace,
	hal,
	gsw,
	stave,
	@or,
}
