/// <summary>
/// A skill of the skill table: its name and description texts, what it does (KIND, one of
/// PuzzleSkill's kinds) and for which element, camp, kind, sex, combo or colour count (PARAM),
/// its rate (FR) and the sub attack's rate (SFR), and the rounds it takes to charge (RND).
/// </summary>
public class TFileSkillDataC
{
	public int ID;
	public int NameID;
	public int DPTID;
	public int KIND;
	public int PARAM;
	public float FR = 1f;
	public float SFR = 1f;
	public int RND;
}
