/// <summary>
/// The clips an avatar plays: moving, fighting, talking and the gacha reveal's poses.
/// </summary>
public enum eSangoAnim
{
	Idle = 0,
	Run,
	Turn,
	Jump,
	Ready,
	SpAtk1,
	SpAtk2,
	Hited,
	Down,
	Talk1,
	Smile,
	Wave,
	Dull,
	Cheer,
	Angry,
	Kiss,
	SitDown,
	Surprise,
	Lol,
	Pride,
}
