/// <summary>
/// The cutscenes: the battle start and the gacha's machine, capsule and ten-draw scenes.
/// </summary>
public enum TCutsceneType
{
	CY_FIGHT = 0,
	CY_Kacha_1,
	CY_Kacha_1_2,
	CY_Kacha_1_3,
	CY_Kacha_10,
}
