/*
 * Plays war 101's puzzle battle through the test host: the board is written straight into
 * Puzzle.Self and dragged along row,column paths. The tests then check the attacks, heals, combos,
 * skill counters and the end of the war. EnterWar reaches the first drag through WarTests' confirm
 * and start helpers, while the damage test calls the pet damage methods directly to check each
 * rule apart. Expected numbers trace from the fire pet's attack of 1500 and its leader's fire
 * bonus.
 */
using UnityEngine;
using Xunit;

/// <summary>The puzzle battle: a war's battle to its end, the damage rules, the skills.</summary>
public class BattleTests : GameTest
{
	static Puzzle P
	{
		// Puzzle.Self is null outside a battle; the end-of-war waits rely on that.
		get { return Puzzle.Self; }
	}

	/// <summary>Enters war 101 (enemies: water, wood, light) and waits for the first round's drag.</summary>
	void EnterWar(string iHelper = "Friend_0")
	{
		StartToLobby();
		WarTests.ToConfirm("War_101", 101, iHelper);
		WarTests.Start();
		RunUntil(() => P != null && P.mState == Puzzle.eState.WaitDrag && P.mBoard != null);
	}

	/// <summary>Sets the board (rows from the top, 1 to 5 the elements, 6 the heal) and drags along the path.</summary>
	void Drag(string iBoard, string iPath)
	{
		// Rows are split on '/' and each character minus '0' gives the cell, so "112134" puts 1,
		// 1, 2, 1, 3, 4 along the bottom row.
		for (int r = 0; r < Puzzle.cRows; r++)
			for (int c = 0; c < Puzzle.cCols; c++)
				P.mBoard[r, c] = iBoard.Split('/')[r][c] - '0';
		Assert.True(Host.Drag(iPath));
	}

	/// <summary>Its last row's fire lines up at the drag "4,3 4,2".</summary>
	const string cThreeFire = "123456/234561/345612/456123/112134";

	[Fact]
	public void ADragLiningUpThreeFireMakesTheFirePetAttackAndTheWarEndsWithTheBonusInTheLobby()
	{
		EnterWar();
		Assert.Equal("10800/10800", Text("Puzzle/Enemy/Enemy1/Blood"));
		// Water and light are killed in both HP fields, leaving the wood enemy, on which fire is
		// doubled, as the only one alive.
		P.mEnemy[0].mHp = P.mEnemy[2].mHp = 0;
		P.mEnemy[0].mNewHp = P.mEnemy[2].mNewHp = 0;
		Drag(cThreeFire, "4,3 4,2");
		RunUntil(() => P.mState == Puzzle.eState.Atk && P.mPetBtn[0].mIsPlaying);
		// 3 fire of attack 1500 at one combo, times the leader's 1.5 for fire, twice on wood.
		Assert.Equal(new[] { 3, 2 }, new[] { P.mPetBtn[0].mEleNum, P.mCombo });
		Assert.Equal("6750", Text("Puzzle/Card/Pet0/JumpNum"));
		Assert.Equal("SpAtk1", P.mPetBtn[0].GetComponentInChildren<SangoAvatar>().oRole.animation.playing);
		Assert.Equal(13500, P.mPetBtn[0].mAtkData.AtkAfter[1]);
		Assert.Equal(0, P.mPetBtn[2].mAtkData.AtkAfter[1]);
		RunUntil(() => P == null && MMapChanSys.Self.mScene == EScene.Lobby && GMsgWar.mIsGetBonus);
		Assert.Equal(101, GMsgWar.mBonusData.WID);
		Assert.Equal(37, GManData.mPlayer.Energy);
	}

	[Fact]
	public void TheChosenHelpersLeaderFightsInTheHelpersSlotAndItsHpAndAttacksCount()
	{
		// Friend_1's leader has NPC ID 1 and fills the sixth pet slot, index 5.
		EnterWar("Friend_1");
		PuzzlePetBtn aHelper = P.mPetBtn[5];
		Assert.True(aHelper.gameObject.activeSelf);
		Assert.Equal(1, aHelper.mNpcID);
		Drag(cThreeFire, "4,3 4,2");
		RunUntil(() => P.mState == Puzzle.eState.Atk && aHelper.mIsPlaying);
		Assert.Equal("36050/36050", Text("Puzzle/Player/Blood"));
		Assert.Equal(5063, aHelper.mAtkData.AtkAfter[0]);
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		// Only the helper hit the water enemy.
		Assert.Equal(P.mEnemy[0].mMaxHp - 5063, P.mEnemy[0].mHp);
	}

	[Fact]
	public void ALostWarReturnsToTheLobbyWithNoError()
	{
		StartToLobby();
		WarTests.ToConfirm("War_20001", 20001, "Friend_0", "SpecilBtn");
		WarTests.Start();
		RunUntil(() => P != null && P.mPvEPlayer != null && P.mPvEPlayer[0].mHp > 0);
		// Bounded at ten rounds; each round waits for either the lobby or the next drag, so a
		// battle that won't end fails at the last wait rather than looping.
		for (int i = 0; i < 10 && MMapChanSys.Self.mScene != EScene.Lobby; i++)
		{
			RunUntil(() => MMapChanSys.Self.mScene == EScene.Lobby || P != null && P.mState == Puzzle.eState.WaitDrag && P.mBoard != null);
			if (MMapChanSys.Self.mScene != EScene.Lobby)
			{
				Drag("123456/234561/345612/456123/561234", "0,0 0,1");
				RunUntil(() => P == null || P.mState != Puzzle.eState.WaitDrag);
			}
		}
		RunUntil(() => P == null && MMapChanSys.Self.mScene == EScene.Lobby);
		Engine.RunFrames(60);
		Assert.False(GMsgWar.mIsGetBonus);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void DamageFollowsTheElementsTheCombosTheWeaponAndTheLeadersPassive()
	{
		EnterWar();
		PuzzlePetBtn aFire = P.mPetBtn[0];
		Assert.Equal(1, aFire.GetAtkTacticIdx(ePuzzleElement.Fire));
		aFire.AtkHum(100, P.mEnemy[1]);
		aFire.AtkHum(100, P.mEnemy[0]);
		aFire.AtkHum(100, P.mEnemy[2]);
		// AtkAfter is indexed by enemy: the base 100 is halved on water, doubled on wood and
		// unchanged on light.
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
		// AtkBefore holds 8100 and the wood enemy loses 16200, so the doubling on wood comes after
		// AtkBefore.
		Assert.Equal(20000 - 16200, P.mEnemy[1].mHp);

		// A chosen target that has fallen is passed over by the main and the sub attack alike.
		PuzzlePetBtn aSub = P.mPetBtn[1];
		Host.Click("Puzzle/Enemy/Enemy2");
		Assert.Equal(2, P.mTargetIdx);
		P.mEnemy[2].mHp = 0;
		P.mEnemy[0].mHp = P.mEnemy[1].mHp = 1000000;
		int[] aIdx = { aSub.GetAtkTacticIdx(aSub.mElement), aSub.GetAtkTacticIdx(aSub.mSubElement) };
		aSub.RoundInit();
		aSub.AddPvEAutoEleNum(3);
		aSub.AddPvEAutoSubEleNum(3);
		aSub.AtkEmeny();
		Assert.Equal(aIdx, new[] { aSub.mAtkData.AtkIdx, aSub.mSubAtkData.AtkIdx });

		aFire.mLeaderSkill = 12;
		// Under leader skill 12, one combo gives a rate of 1 and two or three give 2.
		Assert.Equal(new[] { 1f, 2f, 2f }, new[] { aFire.GetCombosAtkRate(1, false), aFire.GetCombosAtkRate(2, false), aFire.GetCombosAtkRate(3, true) });
		aFire.mLeaderSkill = 13;
		Assert.Equal(1f, aFire.GetEleWeaponAtkRate(ePuzzleElement.Fire));
		aFire.mWeapon.ID = 1;
		// Under leader skill 13 the weapon rate is 1 until a weapon ID is set; with ID 1 it is 2
		// for fire and stays 1 for water.
		Assert.Equal(new[] { 2f, 1f }, new[] { aFire.GetEleWeaponAtkRate(ePuzzleElement.Fire), aFire.GetEleWeaponAtkRate(ePuzzleElement.Water) });
	}

	[Fact]
	public void TwoGroupsOfADragAndItsFallAreTwoCombosThatRaiseTheAttacks()
	{
		EnterWar();
		P.mPetBtn[0].mLeaderSkill = 12;
		// The new stones are the same each run, so none of them falls into a further line.
		Random.InitState(1);
		Drag("123456/234561/456123/533245/113156", "4,3 4,2");
		RunUntil(() => P.mState == Puzzle.eState.Atk && P.mPetBtn[0].mIsPlaying);
		Assert.Equal(3, P.mCombo);
		Assert.Equal(new[] { 3, 3, 3 }, new[] { P.mPetBtn[0].mEleNum, P.mPetBtn[2].mEleNum, P.mPetBtn[1].mSubEleNum });
		// 3 fire of attack 1500 at two combos (1.25), times the leader's 2 from two combos on.
		Assert.Equal(11250, P.mPetBtn[0].mAtkData.AtkBefore[1]);
	}

	[Fact]
	public void HealStonesGiveBackThePetsRecoveryToThePlayer()
	{
		EnterWar();
		// 5000 leaves room below full HP for the whole heal to show.
		P.mPvEPlayer[0].mHp = 5000;
		Drag("123456/234561/345612/456123/662634", "4,3 4,2");
		RunUntil(() => P.mState == Puzzle.eState.Atk);
		// 3 heal stones, each the recovery of the pets: 80 x 10, 30 x 8, 20 x 5, 40 x 3 and the helper's.
		Assert.Equal(5000 + 3 * (1260 + P.mPetBtn[5].mRecover), P.mPvEPlayer[0].mHp);
	}

	[Fact]
	public void ADragThatMatchesNothingEndsTheRoundAndTheEnemiesStrike()
	{
		EnterWar();
		int aHit = 0;
		// Slots with NPC ID 0 are empty and add nothing to the hit the player should take.
		foreach (PuzzleEnemy aEnemy in P.mEnemy)
			aHit += aEnemy.mNpcID != 0 ? aEnemy.mAtk : 0;
		// A path jumping from 0,0 to 1,1 is refused.
		Assert.False(Host.Drag("0,0 1,1"));
		Drag("123456/234561/345612/456123/112534", "0,0 0,1 1,1");
		// The held 1 swaps with each cell it passes: the top row 123456 becomes 213456 and then
		// 233456, as Show prints.
		Assert.Contains("Board 0: 2 3 3 4 5 6", Host.Show());
		RunUntil(() => P.mState == Puzzle.eState.Atk);
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		Assert.Equal(P.mPvEPlayer[0].mMaxHp - aHit, P.mPvEPlayer[0].mHp);
		Assert.Equal(1, P.mCombo);
		Assert.Equal(1, P.mPetBtn[0].mSkillRound);
		// The wood enemy's full 10800 shows no pet attacked it.
		Assert.Equal(10800, P.mEnemy[1].mHp);
	}

	[Fact]
	public void SkillsChargeRoundByRoundAndTheChargedHealAndAttackAreUsedByTapping()
	{
		EnterWar();
		int aHit = 0;
		foreach (PuzzleEnemy aEnemy in P.mEnemy)
			if (aEnemy.mNpcID != 0)
			{
				// A million HP keeps every enemy alive through the rounds, and their attacks are
				// summed to check the player after two strikes.
				aEnemy.mHp = aEnemy.mMaxHp = 1000000;
				aHit += aEnemy.mAtk;
			}
		PuzzlePetBtn aAtk = P.mPetBtn[0], aHeal = P.mPetBtn[1];
		Assert.Equal(new[] { 1, 2 }, new[] { aAtk.mSkillRound, aHeal.mSkillRound });
		Drag(cThreeFire, "4,3 4,2");
		RunUntil(() => aAtk.mSkillAct);
		// Each round takes one off both counters: the attack skill is charged at 0 after one round
		// and the heal after two.
		Assert.Equal(new[] { 0, 1 }, new[] { aAtk.mSkillRound, aHeal.mSkillRound });
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		Drag(cThreeFire, "4,3 4,2");
		RunUntil(() => aHeal.mSkillAct && P.mState == Puzzle.eState.WaitDrag);
		Assert.Equal(P.mPvEPlayer[0].mMaxHp - 2 * aHit, P.mPvEPlayer[0].mHp);

		// Tapping the heal pet and confirming the box uses the skill; the heal's counter then
		// restarts at 2.
		Host.Click("Puzzle/Card/Pet1/mJPPetModel");
		Host.Click("InfoBox/SystemFrame/Button_2");
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		Assert.Equal(P.mPvEPlayer[0].mMaxHp, P.mPvEPlayer[0].mHp);
		Assert.Equal(2, aHeal.mSkillRound);
		Assert.False(aHeal.mSkillAct);

		aHeal.mSkillRound = 0;
		// A counter of 0 alone does not allow a use once mSkillAct is off.
		Assert.False(aHeal.UseSkill(false));
		int aWood = P.mEnemy[1].mHp, aWater = P.mEnemy[0].mHp;
		Host.Click("Puzzle/Card/Pet0/mJPPetModel");
		Host.Click("InfoBox/SystemFrame/Button_2");
		RunUntil(() => P.mState == Puzzle.eState.WaitDrag);
		// The attack skill's 9000 on wood and 2250 on water both follow from 4500, doubled on wood
		// and halved on water.
		Assert.Equal(aWood - 9000, P.mEnemy[1].mHp);
		Assert.Equal(aWater - 2250, P.mEnemy[0].mHp);
		Assert.Equal(1, aAtk.mSkillRound);
	}
}
