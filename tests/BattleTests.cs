using UnityEngine;
using Xunit;

/// <summary>The puzzle battle: a war's battle to its end, the damage rules, the skills.</summary>
public class BattleTests : GameTest
{
	static Puzzle P
	{
		get { return Puzzle.Self; }
	}

	/// <summary>Enters war 101 (enemies: water, wood, light) and waits for the first round.</summary>
	void EnterWar(float iWaitDragTime = 1f, string iHelper = "Friend_0")
	{
		StartToLobby();
		WarTests.ToConfirm("War_101", 101, iHelper);
		WarTests.Start();
		RunUntil(() => P != null && P.mPvEPlayer != null && P.mPvEPlayer[0].mHp > 0);
		P.mWaitDragTime = iWaitDragTime;
	}

	[Fact]
	public void AWarsBattleTakesEachEnemysHpByThePetsDamageAndEndsWithTheBonusInTheLobby()
	{
		EnterWar();
		Assert.Equal("10800/10800", Text("Puzzle/Enemy/Enemy1/Blood"));
		RunUntil(() => P.mState == Puzzle.eState.Atk && P.mPetBtn[0].mIsPlaying);
		foreach (PuzzleEnemy aEnemy in P.mEnemy)
		{
			int aDamage = 0;
			foreach (PuzzlePetBtn aPet in P.mPetBtn)
				aDamage += aPet.mAtkData.AtkAfter[aEnemy.mIndex] + aPet.mSubAtkData.AtkAfter[aEnemy.mIndex];
			Assert.Equal(Mathf.Max(0, aEnemy.mMaxHp - aDamage), aEnemy.mHp);
		}
		Assert.Equal(16200, P.mPetBtn[0].mAtkData.AtkAfter[1]);
		RunUntil(() => P == null && MMapChanSys.Self.mScene == EScene.Lobby && GMsgWar.mIsGetBonus);
		Assert.Equal(101, GMsgWar.mBonusData.WID);
		Assert.Equal(37, GManData.mPlayer.Energy);
	}

	[Fact]
	public void TheChosenHelpersLeaderFightsInTheHelpersSlotAndItsHpAndAttacksCount()
	{
		EnterWar(1f, "Friend_1");
		PuzzlePetBtn aHelper = P.mPetBtn[5];
		Assert.True(aHelper.gameObject.activeSelf);
		Assert.Equal(1, aHelper.mNpcID);
		RunUntil(() => P.mState == Puzzle.eState.Atk && aHelper.mIsPlaying);
		Assert.Equal("36050/36050", Text("Puzzle/Player/Blood"));
		Assert.Equal(12150, aHelper.mAtkData.AtkAfter[2]);
		Assert.Equal(0, P.mEnemy[2].mHp);
	}

	[Fact]
	public void ALostWarReturnsToTheLobbyWithNoError()
	{
		StartToLobby();
		WarTests.ToConfirm("War_20001", 20001, "Friend_0", "SpecilBtn");
		WarTests.Start();
		RunUntil(() => P != null && P.mPvEPlayer != null && P.mPvEPlayer[0].mHp > 0);
		RunUntil(() => P == null && MMapChanSys.Self.mScene == EScene.Lobby);
		Engine.RunFrames(60);
		Assert.False(GMsgWar.mIsGetBonus);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void DamageFollowsTheElementsTheCombosTheWeaponAndTheLeadersPassive()
	{
		EnterWar(1000f);
		PuzzlePetBtn aFire = P.mPetBtn[0];
		Assert.Equal(1, aFire.GetAtkTacticIdx(ePuzzleElement.Fire));
		aFire.AtkHum(100, P.mEnemy[1]);
		aFire.AtkHum(100, P.mEnemy[0]);
		aFire.AtkHum(100, P.mEnemy[2]);
		Assert.Equal(new[] { 50, 200, 100 }, new[] { aFire.mAtkData.AtkAfter[0], aFire.mAtkData.AtkAfter[1], aFire.mAtkData.AtkAfter[2] });
		Assert.Equal(450, PuzzleHum.GetAtk(100, 3, 3));
		Assert.Equal(1.5f, aFire.GetPvEPassiveEleAtkPer(ePuzzleElement.Fire));
		Assert.Equal(1f, aFire.GetPvEPassiveEleAtkPer(ePuzzleElement.Water));

		// The auto play's attack, times the leader's 1.5 for fire, twice on the wood enemy.
		P.mEnemy[1].mHp = 20000;
		P.mPvEAutoPlaying = true;
		aFire.RoundInit();
		aFire.AddPvEAutoEleNum(3);
		aFire.AtkEmeny();
		Assert.Equal(1, aFire.mAtkData.AtkIdx);
		Assert.Equal(8100, aFire.mAtkData.AtkBefore[1]);
		Assert.Equal(20000 - 16200, P.mEnemy[1].mHp);

		aFire.mLeaderSkill = 12;
		Assert.Equal(new[] { 1f, 2f, 2f }, new[] { aFire.GetCombosAtkRate(1, false), aFire.GetCombosAtkRate(2, false), aFire.GetCombosAtkRate(3, true) });
		aFire.mLeaderSkill = 13;
		Assert.Equal(1f, aFire.GetEleWeaponAtkRate(ePuzzleElement.Fire));
		aFire.mWeapon.ID = 1;
		Assert.Equal(new[] { 2f, 1f }, new[] { aFire.GetEleWeaponAtkRate(ePuzzleElement.Fire), aFire.GetEleWeaponAtkRate(ePuzzleElement.Water) });
	}

	[Fact]
	public void SkillsChargeRoundByRoundAndTheChargedHealAndAttackAreUsedByTapping()
	{
		EnterWar(0.1f);
		int aHit = 0;
		foreach (PuzzleEnemy aEnemy in P.mEnemy)
			if (aEnemy.mNpcID != 0)
			{
				aEnemy.mHp = aEnemy.mMaxHp = 1000000;
				aHit += aEnemy.mAtk;
			}
		PuzzlePetBtn aAtk = P.mPetBtn[0], aHeal = P.mPetBtn[1];
		Assert.Equal(new[] { 1, 2 }, new[] { aAtk.mSkillRound, aHeal.mSkillRound });
		RunUntil(() => aAtk.mSkillAct);
		Assert.Equal(new[] { 0, 1 }, new[] { aAtk.mSkillRound, aHeal.mSkillRound });
		RunUntil(() => aHeal.mSkillAct && P.mState == Puzzle.eState.WaitDrag);
		P.mWaitDragTime = 1000f;
		Assert.Equal(P.mPvEPlayer[0].mMaxHp - 2 * aHit, P.mPvEPlayer[0].mHp);

		Host.Click("Puzzle/Card/Pet1/mJPPetModel");
		Host.Click("InfoBox/SystemFrame/Button_2");
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		Assert.Equal(P.mPvEPlayer[0].mMaxHp, P.mPvEPlayer[0].mHp);
		Assert.Equal(2, aHeal.mSkillRound);
		Assert.False(aHeal.mSkillAct);

		aHeal.mSkillRound = 0;
		Assert.False(aHeal.UseSkill(false));
		int aWood = P.mEnemy[1].mHp, aWater = P.mEnemy[0].mHp;
		Host.Click("Puzzle/Card/Pet0/mJPPetModel");
		Host.Click("InfoBox/SystemFrame/Button_2");
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		Assert.Equal(aWood - 9000, P.mEnemy[1].mHp);
		Assert.Equal(aWater - 2250, P.mEnemy[0].mHp);
		Assert.Equal(1, aAtk.mSkillRound);
	}
}
