/// <summary>
/// A soldier's kind; in this order the kind buffs count them (330 + kind).
/// </summary>
public enum ePuzzleNpcKind
{
	Spirit = 0,
	Average,
	Attack,
	Defence,
	Support,
	Evolution,
	Strong,
}
