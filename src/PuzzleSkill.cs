/// <summary>
/// The skills' kinds (TFileSkillDataC.KIND), and the buffs a soldier carries.
/// </summary>
public static class PuzzleSkill
{
	/// <summary>Active: hits every enemy with FR times the attack.</summary>
	public const int cAtkAll = 1;
	/// <summary>Active: heals the player to full HP.</summary>
	public const int cHealMaxHp = 2;
	/// <summary>Passive: attack times FR for soldiers of the element, camp, kind or sex PARAM.</summary>
	public const int cEleAtk = 11;
	public const int cCampAtk = 12;
	public const int cKindAtk = 13;
	public const int cSexAtk = 14;
	/// <summary>Passive: attack times FR while the team holds four kinds of soldier.</summary>
	public const int cKind4Atk = 15;
	/// <summary>Passive: attack times FR while the player's HP is full.</summary>
	public const int cFullHpAtk = 16;
	/// <summary>Passive: attack plus FR for each part (the caller's percent) of the player's HP lost.</summary>
	public const int cHpReduceAtk = 17;
	/// <summary>Passive: attack times FR from PARAM combos on.</summary>
	public const int cComboAtk = 18;
	/// <summary>Passive: a soldier with a weapon attacks with element PARAM times FR.</summary>
	public const int cEleWeaponAtk = 19;
	/// <summary>Passive: attack times FR, sub attack also times SFR, when PARAM colours are cleared.</summary>
	public const int cClearColorAtk = 20;

	public static bool IsHaveBuffEff(PuzzleHum iHum, int iBuffID)
	{
		return iHum.mBuff[iBuffID] != 0f;
	}
}
