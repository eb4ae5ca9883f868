/// <summary>
/// The device kind the game runs on: PC, Android or a listed handheld model.
/// </summary>
public enum ePlatform
{
	PC = 0,
	Android,
	iPhone3G,
	iPhone3GS,
	iPhone4,
	iPodTouch3Gen,
	iPodTouch4Gen,
	iPad1,
}
