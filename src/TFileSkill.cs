using System.Collections;

/// <summary>
/// The soldiers' skills: the active skills they use in battle and the leader (passive) skills.
/// </summary>
public class TFileSkill
{
	public static TFileSkill Self;

	public TFileTable<TFileSkillDataC> mSkill;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new TFileSkill();
		Self.mSkill = new TFileTable<TFileSkillDataC>("Skill", r => r.ID);
		yield return true;
	}
}
