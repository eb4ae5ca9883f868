using System.Collections;
using UnityEngine;

/// <summary>
/// The puzzle battle: the player's pets (the fight team's five and the helper) against the
/// enemies of the war. Each round waits a while for a charged skill to be used, then the auto
/// play clears each element once, the pets attack, the living enemies strike the player and the
/// skills charge. When every enemy is down the war's bonus is asked for; when the player is down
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
	/// <summary>The element counts come from the auto play: there is no board to play by hand.</summary>
	public bool mIsPvEAutoPlay = true;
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
	/// <summary>Seconds each round waits for a skill before the auto play.</summary>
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
		while (mState != eState.End)
		{
			foreach (PuzzlePetBtn aPet in mPetBtn)
				aPet.RoundInit();
			foreach (PuzzleEnemy aEnemy in mEnemy)
				aEnemy.RoundInit();
			mCombo = 1;
			mState = eState.WaitDrag;
			// A skill used while waiting plays to its end (AfterSkill) before the wait goes on.
			for (float aTime = 0f; aTime < mWaitDragTime || mState == eState.Skill; aTime += Time.deltaTime)
			{
				yield return null;
				if (mState == eState.End)
					yield break;
				if (mState == eState.AfterSkill)
					mState = eState.WaitDrag;
			}
			mState = eState.Atk;
			yield return StartCoroutine(AutoPlay());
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
	/// The auto play's round: each pet takes one match (PuzzleConst.AutoEleNum) of its element and
	/// of its sub element, shows the passive numbers, then all attack.
	/// </summary>
	IEnumerator AutoPlay()
	{
		mPvEAutoPlaying = true;
		mAlyPlayElementSound = new bool[7];
		bool aPvE = MMapChanSys.Self.mMode == ePuzzleMode.PvE;
		foreach (PuzzlePetBtn aPet in mPetBtn)
		{
			if (aPet.mNpcID == 0)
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
			if (aPet.mNpcID != 0)
				aPet.JumpAtkPassiveAuto();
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
		// PVP and boss fights start from the lobby's PvE mode, in which its buttons come back.
		if (MMapChanSys.Self.mMode != ePuzzleMode.SiegePvE)
			MMapChanSys.Self.mMode = ePuzzleMode.PvE;
		if (aBonus)
		{
			GMsgWar.Send_GetWarBonus_Msg(MMapChanSys.Self.mMode == ePuzzleMode.PvE ? TFileWar.sNowWarID : TFileWar.sNowSpecilWarID);
			while (TConnectManager.Self.mUI.gameObject.activeSelf)
				yield return null;
		}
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
