using System.Collections;
using UnityEngine;

/// <summary>
/// The puzzle battle: the player's pets (the fight team's five and the helper) against the
/// enemies of the war. Each round waits for the player's drag on the board (the auto play of the
/// siege, PVP and the boss waits a while instead and clears each element once), while a charged
/// skill can be used; then the pets attack, the living enemies strike the player and the skills
/// charge. When every enemy is down the war's bonus is asked for; when the player is down
/// there is none; either way the lobby follows. A boss fight tells the damage it dealt.
/// </summary>
public class Puzzle : MonoBehaviour
{
	public enum eState
	{
		WaitDrag = 0,
		Atk,
		Skill,
		AfterSkill,
		End,
	}

	public static Puzzle Self;
	/// <summary>Seconds an HP label takes to count down.</summary>
	public static float mBloodMoveTime = 0.3f;
	/// <summary>The board's size, and the heal stone (stones 1 to 5 are the elements).</summary>
	public const int cRows = 5, cCols = 6, cHeal = 6;

	public GameObject mUI;
	public PuzzlePetBtn[] mPetBtn;
	public PuzzleEnemy[] mEnemy;
	/// <summary>The player's side; [0] holds the team's HP.</summary>
	public PuzzleHum[] mPvEPlayer;
	/// <summary>The weapon lights, one for each weapon type.</summary>
	public ParticalController[] mWeapAtkLight;
	public eState mState;
	/// <summary>One past the combos made this round.</summary>
	public int mCombo = 1;
	/// <summary>The enemy the player tapped, -1 for none.</summary>
	public int mTargetIdx = -1;
	/// <summary>The element counts come from the auto play, not from the board (all but the PvE wars).</summary>
	public bool mIsPvEAutoPlay = true;
	/// <summary>The board's stones by row and column, null in the auto play.</summary>
	public int[,] mBoard;
	/// <summary>True once the round's drag is released.</summary>
	public bool mDragged;
	/// <summary>True from the auto play's clear to the round's end.</summary>
	public bool mPvEAutoPlaying;
	public bool mCanSkip;
	public bool mIsAskLeaderJump;
	public bool mIsAskFriendJump;
	public bool[] mAlyPlayElementSound = new bool[7];
	public eJPParticleAnim mJPNowParticleAnim;
	public eJPParticleAnim mJPAllParticleAnim;
	public float mJumpHitTime = 0.5f;
	public float mAtkLightTime = 0.3f;
	/// <summary>Seconds each round of the auto play waits for a skill.</summary>
	public float mWaitDragTime = 1f;

	GameObject mNewMsgIcon;
	UILabel mPlayerBlood;

	void Awake()
	{
		Self = this;
	}

	void OnDestroy()
	{
		if (Self == this)
			Self = null;
	}

	/// <summary>
	/// Shows the battle's new message icon while the chat holds lines not yet read.
	/// </summary>
	public void CheckNewMsg()
	{
		if (mNewMsgIcon == null)
			mNewMsgIcon = new GameObject("NewMsgIcon");
		mNewMsgIcon.SetActive(MChatUI.HaveNewMsg());
	}

	/// <summary>
	/// Builds the battle of MMapChanSys's mode in place of the lobby's menu and starts its rounds.
	/// </summary>
	public static IEnumerator Init()
	{
		TMainUIManger.Self.mUI.FinishWar();
		if (MNpcManager.Self != null)
			MNpcManager.Self.Visible(false);
		GameObject aObj = GBuild.BuildPrefab("Puzzle/Puzzle");
		MGameSys.Self.Anchor2D.AddChild(aObj);
		Puzzle aPuzzle = aObj.AddComponent<Puzzle>();
		aPuzzle.mUI = aObj;
		GMsgWar.mIsGetBonus = false;
		yield return aPuzzle.StartCoroutine(aPuzzle.Build());
		aPuzzle.StartCoroutine(aPuzzle.Play());
	}

	/// <summary>
	/// The enemies: the war's mission in PvE and siege, the other team in PVP and the boss fight.
	/// </summary>
	TFMonsterData[] Enemies()
	{
		if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
			return GMsgWar.mData.EnemyAy ?? new TFMonsterData[0];
		if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
			return GMsgWar.mSiegeWarData.EnemyAy ?? new TFMonsterData[0];
		return ToMonster(GMsgWar.mEnemyTeam);
	}

	static TFMonsterData[] ToMonster(TPushFightHum[] iTeam)
	{
		TFMonsterData[] aAy = new TFMonsterData[iTeam == null ? 0 : iTeam.Length];
		for (int i = 0; i < aAy.Length; i++)
			aAy[i] = new TFMonsterData(iTeam[i].ID, iTeam[i].LV, 1, 0, 0, 0, 0, 0, 0);
		return aAy;
	}

	IEnumerator Build()
	{
		mWeapAtkLight = new ParticalController[8];
		for (int i = 0; i < mWeapAtkLight.Length; i++)
		{
			mWeapAtkLight[i] = mUI.FindChild("WeapLight" + i).gameObject.AddComponent<ParticalController>();
			mWeapAtkLight[i].gameObject.SetActive(false);
		}
		mPvEPlayer = new PuzzleHum[] { mUI.FindChild("Player").gameObject.AddComponent<PuzzleHum>() };
		mPlayerBlood = mUI.GetComponent<UILabel>("Player/Blood");
		TFMonsterData[] aEnemyAy = Enemies();
		mEnemy = new PuzzleEnemy[PuzzleConst.MaxEmeny];
		for (int i = 0; i < mEnemy.Length; i++)
		{
			mEnemy[i] = mUI.FindChild("Enemy/Enemy" + i).gameObject.AddComponent<PuzzleEnemy>();
			mEnemy[i].mIndex = i;
			if (i < aEnemyAy.Length)
				mEnemy[i].SetNPCID(aEnemyAy[i]);
			else
				mEnemy[i].gameObject.SetActive(false);
		}
		// The world boss comes with the HP it has left and its defence.
		if (MMapChanSys.Self.mMode == ePuzzleMode.Boss && aEnemyAy.Length > 0)
		{
			mEnemy[0].mMaxHp = GMsgWar.mBossMaxHp;
			mEnemy[0].mHp = GMsgWar.mBossNowHp;
			mEnemy[0].mNewHp = mEnemy[0].mHp;
			mEnemy[0].mDef = GMsgWar.mBossDefense;
		}
		bool aPvE = MMapChanSys.Self.mMode == ePuzzleMode.PvE || MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE;
		TFMonsterData[] aTeam = ToMonster(GMsgWar.mPlayerTeam);
		ushort[] aSlotAy = GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX].DataAy;
		mPetBtn = new PuzzlePetBtn[6];
		for (int i = 0; i < mPetBtn.Length; i++)
		{
			GameObject aPetObj = GBuild.BuildPrefab("Puzzle/PetBtn");
			aPetObj.name = "Pet" + i;
			mPetBtn[i] = aPetObj.AddComponent<PuzzlePetBtn>();
			mPetBtn[i].mIndex = mPetBtn[i].mJPTeamIndex = i;
			mPetBtn[i].UpdatePos();
			if (!aPvE)
				yield return StartCoroutine(mPetBtn[i].SetNPCID(i < aTeam.Length ? aTeam[i] : default(TFMonsterData)));
			else if (i < mPetBtn.Length - 1)
				yield return StartCoroutine(mPetBtn[i].SetNPCID(i < aSlotAy.Length && aSlotAy[i] != 0 ? GManData.mPlayer.ItemAy[aSlotAy[i] - 1] : default(TSaveItem)));
			else
				yield return StartCoroutine(mPetBtn[i].SetNPCID(GManData.mHelpFriendSoldier.FMonster));
		}
		// The player's HP is the pets' HP together.
		foreach (PuzzlePetBtn aPet in mPetBtn)
			mPvEPlayer[0].mMaxHp += aPet.mNpcID != 0 ? aPet.mMaxHp : 0;
		mPvEPlayer[0].mHp = mPvEPlayer[0].mMaxHp;
		foreach (PuzzlePetBtn aPet in mPetBtn)
			aPet.StageInit();
		foreach (PuzzleEnemy aEnemy in mEnemy)
			aEnemy.StageInit();
		mPvEPlayer[0].StageInit();
	}

	void Update()
	{
		if (mPlayerBlood != null)
			mPlayerBlood.text = mPvEPlayer[0].mHp + "/" + mPvEPlayer[0].mMaxHp;
	}

	IEnumerator Play()
	{
		if (MMapChanSys.Self.mMode == ePuzzleMode.PvE)
		{
			mIsPvEAutoPlay = false;
			mBoard = new int[cRows, cCols];
			Fall();
		}
		while (mState != eState.End)
		{
			foreach (PuzzlePetBtn aPet in mPetBtn)
				aPet.RoundInit();
			foreach (PuzzleEnemy aEnemy in mEnemy)
				aEnemy.RoundInit();
			mCombo = 1;
			mDragged = false;
			mState = eState.WaitDrag;
			// A skill used while waiting plays to its end (AfterSkill) before the wait goes on.
			for (float aTime = 0f; (mIsPvEAutoPlay ? aTime < mWaitDragTime : !mDragged) || mState == eState.Skill; aTime += Time.deltaTime)
			{
				yield return null;
				if (mState == eState.End)
					yield break;
				if (mState == eState.AfterSkill)
					mState = eState.WaitDrag;
			}
			mState = eState.Atk;
			yield return StartCoroutine(PlayRound());
			if (DetermineAllKill())
				yield break;
			EnemyAtk();
			foreach (PuzzlePetBtn aPet in mPetBtn)
				aPet.RoundFinish();
			mPvEAutoPlaying = false;
			if (mPvEPlayer[0].mHp == 0)
			{
				mState = eState.End;
				yield return StartCoroutine(Finish(false));
			}
		}
	}

	/// <summary>
	/// The round: the board clears (ClearBoard), or in the auto play each pet takes one match
	/// (PuzzleConst.AutoEleNum) of its element and of its sub element; the passive numbers show,
	/// then all attack.
	/// </summary>
	IEnumerator PlayRound()
	{
		mPvEAutoPlaying = mIsPvEAutoPlay;
		mAlyPlayElementSound = new bool[7];
		bool aPvE = MMapChanSys.Self.mMode == ePuzzleMode.PvE;
		if (!mIsPvEAutoPlay)
			yield return StartCoroutine(ClearBoard());
		foreach (PuzzlePetBtn aPet in mPetBtn)
		{
			if (aPet.mNpcID == 0 || !mIsPvEAutoPlay)
				continue;
			if (aPvE)
				aPet.AddPvEAutoEleNum(PuzzleConst.AutoEleNum);
			else
				aPet.AddEleNum(PuzzleConst.AutoEleNum);
			if (aPet.mSubAtk == 0)
				continue;
			if (aPvE)
				aPet.AddPvEAutoSubEleNum(PuzzleConst.AutoEleNum);
			else
				aPet.AddSubEleNum(PuzzleConst.AutoEleNum);
		}
		yield return new WaitForSeconds(mJumpHitTime);
		foreach (PuzzlePetBtn aPet in mPetBtn)
			if (aPet.mNpcID != 0 && mIsPvEAutoPlay)
				aPet.JumpAtkPassiveAuto();
			else if (aPet.mNpcID != 0)
				aPet.JumpAtkPassive();
		yield return new WaitForSeconds(mJumpHitTime);
		foreach (PuzzlePetBtn aPet in mPetBtn)
		{
			if (aPet.mNpcID == 0)
				continue;
			aPet.AtkEmeny();
			aPet.StartCoroutine(aPet.PlayAtkEmeny());
			aPet.StartCoroutine(aPet.PlaySubAtkEmeny());
		}
		foreach (PuzzlePetBtn aPet in mPetBtn)
			while (aPet.mIsPlaying || aPet.mIsSubPlaying)
				yield return null;
		foreach (PuzzleEnemy aEnemy in mEnemy)
			while (aEnemy.mIsAnim)
				yield return null;
	}

	/// <summary>
	/// The player's drag in WaitDrag, a path of cells (row, column, row, column...): the stone on
	/// the first cell moves along it, swapping with the stone of each neighbouring cell it enters;
	/// its release ends the wait. False when the path leaves the board or skips a cell, or it is
	/// not the time.
	/// </summary>
	public bool Drag(int[] iPath)
	{
		if (mState != eState.WaitDrag || mBoard == null || mDragged || iPath.Length < 4 || iPath.Length % 2 != 0)
			return false;
		for (int i = 0; i < iPath.Length; i += 2)
			if (Stone(iPath[i], iPath[i + 1]) < 0 || (i > 0 && Mathf.Abs(iPath[i] - iPath[i - 2]) + Mathf.Abs(iPath[i + 1] - iPath[i - 1]) != 1))
				return false;
		for (int i = 2; i < iPath.Length; i += 2)
		{
			int aStone = mBoard[iPath[i - 2], iPath[i - 1]];
			mBoard[iPath[i - 2], iPath[i - 1]] = mBoard[iPath[i], iPath[i + 1]];
			mBoard[iPath[i], iPath[i + 1]] = aStone;
		}
		mDragged = true;
		return true;
	}

	/// <summary>
	/// The stone at a cell, -1 off the board.
	/// </summary>
	int Stone(int iRow, int iCol)
	{
		return iRow < 0 || iRow >= cRows || iCol < 0 || iCol >= cCols ? -1 : mBoard[iRow, iCol];
	}

	/// <summary>
	/// The length of the line of iStone through the cell along (iDRow, iDCol), the cell counted.
	/// </summary>
	int Line(int iRow, int iCol, int iStone, int iDRow, int iDCol)
	{
		int aLen = 1;
		for (int aSign = -1; aSign <= 1; aSign += 2)
			for (int r = iRow + aSign * iDRow, c = iCol + aSign * iDCol; Stone(r, c) == iStone; r += aSign * iDRow, c += aSign * iDCol)
				aLen++;
		return aLen;
	}

	/// <summary>
	/// The stones above the empty cells fall, and new random ones fill the board, none making a
	/// line as it comes.
	/// </summary>
	void Fall()
	{
		for (int c = 0; c < cCols; c++)
			for (int r = cRows - 1, aTo = cRows - 1; r >= 0; r--)
				if (mBoard[r, c] != 0)
				{
					int aStone = mBoard[r, c];
					mBoard[r, c] = 0;
					mBoard[aTo--, c] = aStone;
				}
		for (int r = 0; r < cRows; r++)
			for (int c = 0; c < cCols; c++)
				if (mBoard[r, c] == 0)
					do
						mBoard[r, c] = Random.Range(1, cHeal + 1);
					while (Line(r, c, mBoard[r, c], 0, 1) >= 3 || Line(r, c, mBoard[r, c], 1, 0) >= 3);
	}

	/// <summary>
	/// Empties the group of iStone in the matched cells joined to the cell; its size.
	/// </summary>
	int ClearGroup(bool[,] ioMatch, int iRow, int iCol, int iStone)
	{
		if (Stone(iRow, iCol) != iStone || !ioMatch[iRow, iCol])
			return 0;
		ioMatch[iRow, iCol] = false;
		mBoard[iRow, iCol] = 0;
		return 1 + ClearGroup(ioMatch, iRow + 1, iCol, iStone) + ClearGroup(ioMatch, iRow - 1, iCol, iStone) + ClearGroup(ioMatch, iRow, iCol + 1, iStone) + ClearGroup(ioMatch, iRow, iCol - 1, iStone);
	}

	/// <summary>
	/// The hand play's clear: every line of three or more alike clears, each group of them one
	/// combo; the pets of its element (main and sub) take its count, the heal stones' count heals
	/// the player by each pet's recovery. The stones fall, and lines formed again clear as further
	/// combos. Then the numbers grow with the combos.
	/// </summary>
	IEnumerator ClearBoard()
	{
		for (bool aAny = true; aAny; )
		{
			aAny = false;
			bool[,] aMatch = new bool[cRows, cCols];
			for (int r = 0; r < cRows; r++)
				for (int c = 0; c < cCols; c++)
					aAny |= aMatch[r, c] = Line(r, c, mBoard[r, c], 0, 1) >= 3 || Line(r, c, mBoard[r, c], 1, 0) >= 3;
			for (int r = 0; r < cRows; r++)
				for (int c = 0; c < cCols; c++)
				{
					int aStone = mBoard[r, c];
					int aCount = ClearGroup(aMatch, r, c, aStone);
					if (aCount == 0)
						continue;
					mCombo++;
					foreach (PuzzlePetBtn aPet in mPetBtn)
					{
						if (aStone == cHeal)
							aPet.SkillHeal(true, aCount * aPet.mRecover);
						if ((int)aPet.mElement == aStone)
							aPet.AddEleNum(aCount);
						if (aPet.mSubAtk != 0 && (int)aPet.mSubElement == aStone)
							aPet.AddSubEleNum(aCount);
					}
					yield return new WaitForSeconds(mJumpHitTime);
				}
			Fall();
		}
		if (mCombo > 2)
			foreach (PuzzlePetBtn aPet in mPetBtn)
				if (aPet.mEleNum != 0 || aPet.mSubEleNum != 0)
					aPet.AddCombo(mCombo - 1);
	}

	/// <summary>
	/// Each living enemy strikes the player with its attack.
	/// </summary>
	void EnemyAtk()
	{
		PuzzleHum aPlayer = mPvEPlayer[0];
		foreach (PuzzleEnemy aEnemy in mEnemy)
			if (aEnemy.mHp != 0)
				aPlayer.mHp = Mathf.Max(0, aPlayer.mHp - aEnemy.mAtk);
		aPlayer.mNewHp = aPlayer.mHp;
	}

	public bool IsAllKill()
	{
		foreach (PuzzleEnemy aEnemy in mEnemy)
			if (aEnemy.mHp != 0)
				return false;
		return true;
	}

	/// <summary>
	/// True when every enemy is down; the first time, the battle is won and ends.
	/// </summary>
	public bool DetermineAllKill()
	{
		if (!IsAllKill())
			return false;
		if (mState != eState.End)
		{
			mState = eState.End;
			StartCoroutine(Finish(true));
		}
		return true;
	}

	/// <summary>
	/// A won war asks for its bonus and waits for the answer (in standalone mode the bonus is made
	/// here and goes to the lobby itself); then the battle goes and the lobby comes back.
	/// </summary>
	IEnumerator Finish(bool iWin)
	{
		// The charged buttons stop glowing.
		foreach (PuzzlePetBtn aPet in mPetBtn)
			aPet.mSkillAct = false;
		if (MMapChanSys.Self.mMode == ePuzzleMode.Boss)
			GMsgPVP.Send_WorldBossDamage_Msg(GMsgWar.mBossNowHp - mEnemy[0].mHp);
		yield return new WaitForSeconds(mBloodMoveTime);
		bool aBonus = iWin && (MMapChanSys.Self.mMode == ePuzzleMode.PvE || MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE);
		bool aPvP = MMapChanSys.Self.mMode == ePuzzleMode.PvP;
		// PVP and boss fights start from the lobby's PvE mode, in which its buttons come back.
		if (MMapChanSys.Self.mMode != ePuzzleMode.SiegePvE)
			MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		if (aBonus)
		{
			GMsgWar.Send_GetWarBonus_Msg(MMapChanSys.Self.mMode == ePuzzleMode.PvE ? TFileWar.sNowWarID : TFileWar.sNowSpecilWarID);
			while (TConnectManager.Self.mUI.gameObject.activeSelf)
				yield return null;
		}
		// A PVP fight tells the server's result.
		if (aPvP)
			MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(GMsgWar.mPvPResult ? 200132 : 200133), string.Empty, null);
		TMainUIManger.Self.mUI.FinishWar2();
		if (!aBonus || !CSystem.sStandaloneFlag)
			MGameSys.DoStartCoroutine(MMapChanSys.Self.ToLobby());
		Destroy(gameObject);
	}

	/// <summary>
	/// Sets the particle show that every 3D soldier plays (mJPNowParticleAnim marks another show
	/// running, which holds the soldiers' return to idle).
	/// </summary>
	public void JPSetAllParticleAnim(eJPParticleAnim iAnim)
	{
		mJPAllParticleAnim = iAnim;
	}

	/// <summary>
	/// The siege's hit panel: the sprite of kind iKind flashes iCount times, iTime each.
	/// </summary>
	public IEnumerator HitedPanelAppear(int iCount, float iTime, int iKind)
	{
		UISprite aPanel = mUI.GetComponent<UISprite>("HitedPanel");
		aPanel.spriteName = "Hited_" + iKind;
		for (int i = 0; i < iCount; i++)
		{
			aPanel.gameObject.SetActive(true);
			yield return new WaitForSeconds(iTime);
			aPanel.gameObject.SetActive(false);
		}
	}
}
