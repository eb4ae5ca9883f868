using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One fighter of the battle (a pet of the player, an enemy, or the player itself): its soldier
/// kind and level, element, attack, HP, skill and buffs, the element counts of the round and
/// the attacks they make, and the rates that make the damage.
/// </summary>
public class PuzzleHum : MonoBehaviour
{
	/// <summary>Buff slots a fighter has (the buff ids the rules test go up to 338).</summary>
	public const int cBuffNum = 340;

	public int mNpcID;
	public int mIndex;
	public int mLV;
	public ePuzzleElement mElement;
	public ePuzzleElement mSubElement;
	public ePuzzleCamp mCamp;
	public ePuzzleNpcKind mKind;
	public int mSex;
	public ePuzzleWeapType mWeapType;
	public TSaveEItem mWeapon;
	public int mAtk;
	public int mSubAtk;
	public int mDef;
	public int mHp;
	public int mMaxHp;
	/// <summary>The HP a heal stone gives back.</summary>
	public int mRecover;
	/// <summary>The HP after the last hit, for the HP bar to move to.</summary>
	public float mNewHp;
	public int mSkill;
	public int mLeaderSkill;
	/// <summary>Rounds left until the skill is charged.</summary>
	public int mSkillRound;
	public int mEleNum;
	public int mSubEleNum;
	public int mAddMainEle;
	public int mAddSubEle;
	/// <summary>The colours (elements) the team cleared this round, as CountClearEleColor found.</summary>
	public int mClearEleColor;
	public TAtkData mAtkData = new TAtkData();
	public TAtkData mSubAtkData = new TAtkData();
	public float[] mBuff = new float[cBuffNum];
	/// <summary>The damage numbers on each enemy for the attack and the sub attack, and the
	/// labels of a continued attack's parts.</summary>
	protected PuzzleHitNum[] mEmenyHit;
	protected PuzzleHitNum[] mSubHit;
	protected PuzzleHitNum[] mContinueAtkNum;
	protected PuzzleHitNum[] mContinueAtkSubNum;

	/// <summary>
	/// Takes the soldier kind iID at iLV from the monster table: attack, sub attack, HP and
	/// defence are the table's values times the level; the skill starts uncharged.
	/// </summary>
	void SetNPCID(int iID, int iLV)
	{
		mNpcID = iID;
		mLV = iLV;
		TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(iID);
		if (aData == null)
			return;
		mElement = (ePuzzleElement)aData.EME;
		mSubElement = (ePuzzleElement)aData.SELE;
		mCamp = (ePuzzleCamp)aData.CAMP;
		mKind = (ePuzzleNpcKind)aData.KIND;
		mSex = aData.SEX;
		mWeapType = (ePuzzleWeapType)aData.WEAP;
		mAtk = aData.ATK * iLV;
		mSubAtk = aData.SATK * iLV;
		mDef = aData.DEF * iLV;
		mMaxHp = mHp = aData.HP * iLV;
		mNewHp = mHp;
		mRecover = aData.RHP * iLV;
		mSkill = aData.SKILL;
		mLeaderSkill = aData.LSKILL;
		mSkillRound = mSkill == 0 ? 0 : TFileSkill.Self.mSkill.FindData(mSkill).RND;
	}

	/// <summary>
	/// The player's soldier, with its weapon (EquipAy holds 1-based places in the player's
	/// equipment, 0 for none).
	/// </summary>
	public void SetNPCID(TSaveItem iItem)
	{
		SetNPCID(iItem.ID, iItem.Lv);
		mWeapon = iItem.EquipAy != null && iItem.EquipAy.Length > 0 && iItem.EquipAy[0] != 0 ? GManData.mPlayer.EItemAy[iItem.EquipAy[0] - 1] : default(TSaveEItem);
	}

	/// <summary>
	/// Another player's soldier or an enemy, with its first equipment as the weapon.
	/// </summary>
	public void SetNPCID(TFMonsterData iItem)
	{
		SetNPCID(iItem.ID, iItem.LV);
		mWeapon = iItem.EDataAy != null && iItem.EDataAy.Length > 0 ? iItem.EDataAy[0] : default(TSaveEItem);
	}

	/// <summary>
	/// A stage starts: no buffs, and a new round.
	/// </summary>
	public virtual void StageInit()
	{
		mBuff = new float[cBuffNum];
		RoundInit();
	}

	/// <summary>
	/// A round starts: no element counts and no attack yet.
	/// </summary>
	public virtual void RoundInit()
	{
		mEleNum = mSubEleNum = mAddMainEle = mAddSubEle = 0;
		mAtkData = new TAtkData();
		mSubAtkData = new TAtkData();
	}

	public virtual void AddEleNum(int iNum)
	{
		mEleNum += iNum;
		mAddMainEle += iNum;
	}

	public virtual void AddSubEleNum(int iNum)
	{
		mSubEleNum += iNum;
		mAddSubEle += iNum;
	}

	public virtual void AddPvEAutoEleNum(int iNum)
	{
		mEleNum += iNum;
	}

	public virtual void AddPvEAutoSubEleNum(int iNum)
	{
		mSubEleNum += iNum;
	}

	/// <summary>
	/// The attack of iEleNum cleared of the element at combo iCombo: each one clears an attack,
	/// and each combo past the first adds a quarter.
	/// </summary>
	public static int GetAtk(int iAtk, int iEleNum, int iCombo)
	{
		return Mathf.FloorToInt(iAtk * iEleNum * (1f + (iCombo - 1) * 0.25f) + 0.5f);
	}

	/// <summary>
	/// The auto play's attack: an attack for each one cleared, and a hundredth more for each of
	/// the player's levels.
	/// </summary>
	public static int GetPvEAutoAtk(int iAtk, int iEleNum, int iLV)
	{
		return Mathf.FloorToInt(iAtk * iEleNum * (1f + iLV / 100f) + 0.5f);
	}

	/// <summary>
	/// The PVP attack: an attack for each one of the element added.
	/// </summary>
	public static int GetPvPAtk(int iAtk, int iAddEle)
	{
		return iAtk * iAddEle;
	}

	/// <summary>
	/// The element's attack sound, once a round for each element.
	/// </summary>
	public static void PlayAtkSound(ePuzzleElement iEle)
	{
		if (Puzzle.Self.mAlyPlayElementSound[(int)iEle])
			return;
		Puzzle.Self.mAlyPlayElementSound[(int)iEle] = true;
		MGameSys.DoStartCoroutine(MGameSys.Self.mMusic.PlayEffFormStream("Atk_" + iEle + ".mp3"));
	}

	/// <summary>
	/// The number's scale at combo iCombo: a tenth larger for each combo past the first.
	/// </summary>
	public float GetHitScale(int iCombo)
	{
		return 1f + (iCombo - 1) * 0.1f;
	}

	/// <summary>
	/// The damage rate of iAtk's element on iDef's: twice when it beats it (fire burns wood, wood
	/// drinks water, water quenches fire, light and dark beat each other), half when beaten.
	/// Relation: 1 strong, 2 weak, 0 even.
	/// </summary>
	public static float GetEleRate(ePuzzleElement iAtk, ePuzzleElement iDef, out int oRelation)
	{
		oRelation = 0;
		if ((iAtk == ePuzzleElement.Fire && iDef == ePuzzleElement.Wood) || (iAtk == ePuzzleElement.Wood && iDef == ePuzzleElement.Water)
			|| (iAtk == ePuzzleElement.Water && iDef == ePuzzleElement.Fire) || (iAtk == ePuzzleElement.Bright && iDef == ePuzzleElement.Dark)
			|| (iAtk == ePuzzleElement.Dark && iDef == ePuzzleElement.Bright))
			oRelation = 1;
		else if ((iDef == ePuzzleElement.Fire && iAtk == ePuzzleElement.Wood) || (iDef == ePuzzleElement.Wood && iAtk == ePuzzleElement.Water)
			|| (iDef == ePuzzleElement.Water && iAtk == ePuzzleElement.Fire))
			oRelation = 2;
		return oRelation == 1 ? 2f : oRelation == 2 ? 0.5f : 1f;
	}

	/// <summary>
	/// Hits iTarget with iAtk of iEle (after its element rate and defence when asked, at least
	/// 1), noting the attack before and after in ioData under the target's place.
	/// </summary>
	protected void Hit(TAtkData ioData, int iAtk, ePuzzleElement iEle, PuzzleHum iTarget, bool iCalDef, bool iCalEle)
	{
		int aRelation = 0;
		float aRate = iCalEle ? GetEleRate(iEle, iTarget.mElement, out aRelation) : 1f;
		int aAfter = GetHit(iAtk, aRate, iCalDef ? iTarget.mDef : 0);
		ioData.AtkBefore[iTarget.mIndex] = iAtk;
		ioData.AtkAfter[iTarget.mIndex] = aAfter;
		ioData.Relation[iTarget.mIndex] = aRelation;
		iTarget.mHp = Mathf.Max(0, iTarget.mHp - aAfter);
		iTarget.mNewHp = iTarget.mHp;
	}

	/// <summary>
	/// The hit of iAtk at the element rate iRate on the defence iDef: at least 1, 0 for no attack.
	/// </summary>
	public static int GetHit(int iAtk, float iRate, int iDef)
	{
		return iAtk == 0 ? 0 : Mathf.Max(1, Mathf.FloorToInt(iAtk * iRate + 0.5f) - iDef);
	}

	public void AtkHum(int iAtk, PuzzleHum iTarget)
	{
		Hit(mAtkData, iAtk, mElement, iTarget, true, true);
	}

	public void SubAtkHum(int iAtk, PuzzleHum iTarget)
	{
		Hit(mSubAtkData, iAtk, mSubElement, iTarget, true, true);
	}

	/// <summary>
	/// The enemy an attack of iEle goes to.
	/// </summary>
	public int GetAtkTacticIdx(ePuzzleElement iEle)
	{
		return GetAtkTacticIdx(iEle, Puzzle.Self.mEnemy.Length, i => Puzzle.Self.mEnemy[i].mHp != 0, i => Puzzle.Self.mEnemy[i].mElement);
	}

	/// <summary>
	/// The enemy an attack of iEle goes to among iCount (living and of the element by place): the
	/// first living one that the element beats, else the first living one; -1 when all are down.
	/// </summary>
	public static int GetAtkTacticIdx(ePuzzleElement iEle, int iCount, System.Func<int, bool> iLiving, System.Func<int, ePuzzleElement> iElement)
	{
		int aIdx = -1;
		for (int i = 0; i < iCount; i++)
		{
			if (!iLiving(i))
				continue;
			int aRelation;
			GetEleRate(iEle, iElement(i), out aRelation);
			if (aRelation == 1)
				return i;
			if (aIdx == -1)
				aIdx = i;
		}
		return aIdx;
	}

	public virtual Vector3 mPosition()
	{
		return transform.position;
	}

	/// <summary>
	/// The attack light goes from this fighter to enemy iIdx.
	/// </summary>
	public void GetAtkLightPos(int iIdx, ref Vector3 oSour, ref Vector3 oDest)
	{
		oSour = mPosition();
		oDest = Puzzle.Self.mEnemy[iIdx].mPosition();
	}

	public virtual IEnumerator PlayAtkEmeny()
	{
		yield break;
	}

	public virtual IEnumerator PlaySubAtkEmeny()
	{
		yield break;
	}

	/// <summary>
	/// True when the skill is charged and can act now; with iIsUse it acts and charges again.
	/// </summary>
	public bool UseSkill(bool iIsUse)
	{
		if (mSkill == 0 || mSkillRound > 0)
			return false;
		TFileSkillDataC aSkill = TFileSkill.Self.mSkill.FindData(mSkill);
		bool aDone = false;
		if (aSkill.KIND == PuzzleSkill.cAtkAll)
			aDone = iIsUse ? SkillAtk(Mathf.FloorToInt(mAtk * aSkill.FR + 0.5f), true, true) : !Puzzle.Self.IsAllKill();
		else if (aSkill.KIND == PuzzleSkill.cHealMaxHp)
			aDone = SkillHealMaxHp(iIsUse);
		if (aDone && iIsUse)
			mSkillRound = aSkill.RND;
		return aDone;
	}

	/// <summary>
	/// Hits every living enemy with iAtk of the element, an attack on all; false when none lives.
	/// </summary>
	public virtual bool SkillAtk(int iAtk, bool iCalDef, bool iCalEle)
	{
		mAtkData = new TAtkData();
		mAtkData.AllAtk = true;
		bool aHit = false;
		foreach (PuzzleEnemy aEnemy in Puzzle.Self.mEnemy)
		{
			if (aEnemy.mHp == 0)
				continue;
			Hit(mAtkData, iAtk, mElement, aEnemy, iCalDef, iCalEle);
			aHit = true;
		}
		return aHit;
	}

	public virtual bool SkillHealMaxHp(bool iIsUse)
	{
		return SkillHeal(iIsUse, mMaxHp - mHp);
	}

	/// <summary>
	/// Heals iHeal HP, up to the full HP: a pet heals the player it fights for, others
	/// themselves.
	/// </summary>
	public bool SkillHeal(bool iIsUse, int iHeal)
	{
		PuzzleHum aTarget = this is PuzzlePetBtn ? Puzzle.Self.mPvEPlayer[0] : this;
		if (iIsUse)
		{
			aTarget.mHp = Mathf.Min(aTarget.mMaxHp, aTarget.mHp + iHeal);
			aTarget.mNewHp = aTarget.mHp;
		}
		return true;
	}

	/// <summary>
	/// The skill's show: an attack on all plays as the fighter's attack, then SkillAtkAnim checks
	/// the kills.
	/// </summary>
	public virtual IEnumerator PlayUseSkill()
	{
		if (!mAtkData.AllAtk)
			yield break;
		StartCoroutine(PlayAtkEmeny());
		yield return StartCoroutine("SkillAtkAnim");
		mAtkData = new TAtkData();
	}

	static PuzzleHum Leader
	{
		get { return Puzzle.Self.mPetBtn[0]; }
	}

	static PuzzleHum Friend
	{
		get { return Puzzle.Self.mPetBtn[Puzzle.Self.mPetBtn.Length - 1]; }
	}

	static TFileSkillDataC Passive(PuzzleHum iHum, int iKind)
	{
		TFileSkillDataC aSkill = iHum.mLeaderSkill == 0 ? null : TFileSkill.Self.mSkill.FindData(iHum.mLeaderSkill);
		return aSkill != null && aSkill.KIND == iKind ? aSkill : null;
	}

	static bool IsPassive(PuzzleHum iHum, int iKind, int iParam)
	{
		TFileSkillDataC aSkill = Passive(iHum, iKind);
		return aSkill != null && aSkill.PARAM == iParam;
	}

	/// <summary>
	/// The leader's and the helper's passive rates of iKind multiplied, each taken when iHas says
	/// it applies (1 otherwise); with iSub their sub attack rates.
	/// </summary>
	static float PassiveRate(int iKind, System.Func<TFileSkillDataC, bool> iHas, bool iSub = false)
	{
		float aRate = 1f;
		foreach (PuzzleHum aHum in new[] { Leader, Friend })
		{
			TFileSkillDataC aSkill = Passive(aHum, iKind);
			if (aSkill != null && iHas(aSkill))
				aRate *= iSub ? aSkill.SFR : aSkill.FR;
		}
		return aRate;
	}

	public float GetPvEPassiveEleAtkPer(ePuzzleElement iEle)
	{
		return PassiveRate(PuzzleSkill.cEleAtk, s => s.PARAM == (int)iEle);
	}

	public float GetPvEPassiveCampAtk(ePuzzleCamp iCamp)
	{
		return PassiveRate(PuzzleSkill.cCampAtk, s => s.PARAM == (int)iCamp);
	}

	public float GetPvEPassiveKindAtk(ePuzzleNpcKind iKind)
	{
		return PassiveRate(PuzzleSkill.cKindAtk, s => s.PARAM == (int)iKind);
	}

	public float GetPvEPassiveSexAtk(int iSex)
	{
		return PassiveRate(PuzzleSkill.cSexAtk, s => s.PARAM == iSex);
	}

	/// <summary>
	/// While the team's soldiers are of four kinds or more.
	/// </summary>
	public float GetPvEPassiveKind4Atk()
	{
		HashSet<ePuzzleNpcKind> aKindSet = new HashSet<ePuzzleNpcKind>();
		foreach (PuzzlePetBtn aPet in Puzzle.Self.mPetBtn)
			if (aPet.mNpcID != 0)
				aKindSet.Add(aPet.mKind);
		return PassiveRate(PuzzleSkill.cKind4Atk, s => aKindSet.Count >= 4);
	}

	/// <summary>
	/// While the player's HP (iHp) is full.
	/// </summary>
	public float GetPvEPassiveFullHpDmg(int iHp)
	{
		return PassiveRate(PuzzleSkill.cFullHpAtk, s => iHp == Puzzle.Self.mPvEPlayer[0].mMaxHp);
	}

	/// <summary>
	/// FR more for each iPer percent of the player's HP lost (iHp left): with FR 0.1, 45% lost
	/// at iPer 20 gives 1.2.
	/// </summary>
	public float GetPvEHpReducePerAtkAdd(int iPer, int iHp)
	{
		int aMaxHp = Puzzle.Self.mPvEPlayer[0].mMaxHp;
		int aSteps = aMaxHp == 0 ? 0 : (aMaxHp - iHp) * 100 / aMaxHp / iPer;
		float aRate = 1f;
		foreach (PuzzleHum aHum in new[] { Leader, Friend })
		{
			TFileSkillDataC aSkill = Passive(aHum, PuzzleSkill.cHpReduceAtk);
			if (aSkill != null)
				aRate *= 1f + aSkill.FR * aSteps;
		}
		return aRate;
	}

	/// <summary>
	/// From PARAM combos on; the jumping number passes mCombo (iIsJump), one past the combos made.
	/// </summary>
	public float GetCombosAtkRate(int iCombo, bool iIsJump)
	{
		int aCombo = iIsJump ? iCombo - 1 : iCombo;
		return PassiveRate(PuzzleSkill.cComboAtk, s => aCombo >= s.PARAM);
	}

	/// <summary>
	/// For element iEle, while this soldier carries a weapon.
	/// </summary>
	public float GetEleWeaponAtkRate(ePuzzleElement iEle)
	{
		return PassiveRate(PuzzleSkill.cEleWeaponAtk, s => mWeapon.ID != 0 && s.PARAM == (int)iEle);
	}

	/// <summary>
	/// Counts the colours (elements) the team cleared this round.
	/// </summary>
	public void CountClearEleColor()
	{
		HashSet<ePuzzleElement> aEleSet = new HashSet<ePuzzleElement>();
		foreach (PuzzlePetBtn aPet in Puzzle.Self.mPetBtn)
		{
			if (aPet.mEleNum != 0)
				aEleSet.Add(aPet.mElement);
			if (aPet.mSubEleNum != 0)
				aEleSet.Add(aPet.mSubElement);
		}
		mClearEleColor = aEleSet.Count;
	}

	/// <summary>
	/// For the passives of iCount colours, when that many were cleared.
	/// </summary>
	public float GetClearEleColorAtkRate(int iCount)
	{
		return PassiveRate(PuzzleSkill.cClearColorAtk, s => s.PARAM == iCount && mClearEleColor >= iCount);
	}

	public float GetClearEleColorSubAtkRate(int iCount)
	{
		return PassiveRate(PuzzleSkill.cClearColorAtk, s => s.PARAM == iCount && mClearEleColor >= iCount, true);
	}

	public bool IsLeaderPassiveEleAtkPer(ePuzzleElement iEle)
	{
		return IsPassive(Leader, PuzzleSkill.cEleAtk, (int)iEle);
	}

	public bool IsFriendPassiveEleAtkPer(ePuzzleElement iEle)
	{
		return IsPassive(Friend, PuzzleSkill.cEleAtk, (int)iEle);
	}

	public bool IsLeaderPassiveCampAtk(ePuzzleCamp iCamp)
	{
		return IsPassive(Leader, PuzzleSkill.cCampAtk, (int)iCamp);
	}

	public bool IsFriendPassiveCampAtk(ePuzzleCamp iCamp)
	{
		return IsPassive(Friend, PuzzleSkill.cCampAtk, (int)iCamp);
	}

	public bool IsLeaderPassiveKindAtk(ePuzzleNpcKind iKind)
	{
		return IsPassive(Leader, PuzzleSkill.cKindAtk, (int)iKind);
	}

	public bool IsFriendPassiveKindAtk(ePuzzleNpcKind iKind)
	{
		return IsPassive(Friend, PuzzleSkill.cKindAtk, (int)iKind);
	}
}

/// <summary>
/// An attack of a round: on one enemy (AtkIdx, -1 for none) or on all, and for each enemy the
/// attack before and after its element and defence and the element relation.
/// </summary>
public class TAtkData
{
	public bool AllAtk;
	public bool ContinueAtk;
	public int AtkIdx = -1;
	public int[] AtkBefore = new int[PuzzleConst.MaxEmeny];
	public int[] AtkAfter = new int[PuzzleConst.MaxEmeny];
	public int[] Relation = new int[PuzzleConst.MaxEmeny];
}
