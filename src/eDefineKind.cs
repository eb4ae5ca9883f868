/// <summary>
/// The store and platform a build is made for.
/// </summary>
public enum eDefineKind
{
	Puzle_IOS_TW = 0,
	Puzzle_Android_TWGooglePlay,
	Puzzle_Android_TWPlay168,
}
