/*
 * Drives one card button of the player's team in a match-puzzle battle. Awake builds pools of
 * floating hit numbers and attack-light effects under the button, and the mNewHit and mNewSubHit
 * setters keep two running damage labels in step with the values the jump-hit coroutines write
 * each frame. AtkEmeny works out the main and sub attack for the current mode and stores the
 * chosen target in mAtkData and mSubAtkData. PlayAtkEmeny and PlaySubAtkEmeny later read those
 * targets to play lights, numbers and enemy reactions. mSkillAct is set by FadeBtn once the skill
 * cooldown ends and cleared by DoUseSkill, and it decides what a press does. In 3D PvE the button
 * also owns a 3D model that mirrors its attacks and skill state.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Derives from PuzzleHum and adds the button's visuals on top of it. The overrides call the base
/// version before doing their own work.
/// </summary>
public class PuzzlePetBtn : PuzzleHum
{
	/// <summary>
	/// Runs once per button. Every pooled child is parented to this transform, so the children move
	/// with the button. The button is then re-parented under the UI's "Card" node, so Puzzle.Self
	/// and its mUI must already exist when Awake runs.
	/// </summary>
	protected virtual void Awake()
	{
		// The same HitNum prefab serves as a UILabel for the two running totals and as a
		// PuzzleHitNum for the pools, so it must carry both components.
		GameObject aPrefab = Resources.Load( "Puzzle/HitNum" ) as GameObject;
		GameObject aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
		this.mHitBlood = aObj.GetComponent< UILabel >();
		aObj.name = "JumpNum";
		aObj.transform.parent = base.transform;
		// The 3D layout uses its own label positions. MainJumpHit, SubJumpHit and PlayJumpHit
		// repeat this same choice each time they reset a label.
		if ( PuzzleConst.Is3DFightNPC )
		{
			aObj.transform.localPosition = PuzzleConst.JPMainHitPos;
		}
		else
		{
			aObj.transform.localPosition = PuzzleConst.MainHitPos;
		}
		aObj.transform.localScale = PuzzleConst.MainHitScale;
		aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
		this.mSubHitBlood = aObj.GetComponent< UILabel >();
		aObj.name = "JumpSubNum";
		aObj.transform.parent = base.transform;
		if ( PuzzleConst.Is3DFightNPC )
		{
			aObj.transform.localPosition = PuzzleConst.JPSubHitPos;
		}
		else
		{
			aObj.transform.localPosition = PuzzleConst.SubHitPos;
		}
		aObj.transform.localScale = PuzzleConst.SubHitScale;
		// There is one hit number per enemy slot. PlayAtkEmeny picks an entry by the same index it
		// uses for Puzzle.Self.mEnemy.
		this.mEmenyHit = new PuzzleHitNum[ PuzzleConst.MaxEmeny ];
		aPrefab = Resources.Load( "Puzzle/HitNum" ) as GameObject;
		for ( int i = 0; i < PuzzleConst.MaxEmeny; i++ )
		{
			aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
			this.mEmenyHit[ i ] = aObj.GetComponent< PuzzleHitNum >();
			this.mEmenyHit[ i ].transform.parent = base.transform;
			this.mEmenyHit[ i ].transform.localScale = new Vector3( 30f, 30f, 0f );
		}
		// The sub-attack numbers have their own pool, so a main number and a sub number can fly at
		// the same enemy at once.
		this.mSubHit = new PuzzleHitNum[ PuzzleConst.MaxEmeny ];
		for ( int j = 0; j < PuzzleConst.MaxEmeny; j++ )
		{
			aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
			this.mSubHit[ j ] = aObj.GetComponent< PuzzleHitNum >();
			this.mSubHit[ j ].transform.parent = base.transform;
			this.mSubHit[ j ].transform.localScale = new Vector3( 30f, 30f, 0f );
		}
		// The AtkLight prefab gets PuzzleAtkLight added here at run time instead of being looked
		// up. Each entry is later driven by DoAtkLight for the enemy slot with the same index.
		aPrefab = Resources.Load( "Puzzle/AtkLight" ) as GameObject;
		this.mMainHitLight = new PuzzleAtkLight[ PuzzleConst.MaxEmeny ];
		for ( int k = 0; k < PuzzleConst.MaxEmeny; k++ )
		{
			aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
			aObj.name = "mMainHitLight" + k;
			this.mMainHitLight[ k ] = aObj.AddComponent< PuzzleAtkLight >();
			aObj.transform.parent = base.transform;
			aObj.transform.localScale = new Vector3( 100f, 100f, 0f );
		}
		aPrefab = Resources.Load( "Puzzle/AtkLight" ) as GameObject;
		this.mSubHitLight = new PuzzleAtkLight[ PuzzleConst.MaxEmeny ];
		for ( int l = 0; l < PuzzleConst.MaxEmeny; l++ )
		{
			aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
			aObj.name = "mSubHitLight" + l;
			this.mSubHitLight[ l ] = aObj.AddComponent< PuzzleAtkLight >();
			aObj.transform.parent = base.transform;
			aObj.transform.localScale = new Vector3( 100f, 100f, 0f );
		}
		// These numbers are used for split continue-attacks. PlayAtkEmeny shows up to
		// PuzzleConst.PvPContinueAtk of them but stops at this pool size, so the smaller of the
		// two counts sets how many appear.
		this.mContinueAtkNum = new PuzzleHitNum[ PuzzleConst.MaxContinueAtkArray ];
		aPrefab = Resources.Load( "Puzzle/HitNum" ) as GameObject;
		for ( int m = 0; m < PuzzleConst.MaxContinueAtkArray; m++ )
		{
			aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
			aObj.name = "mContinueAtkNum" + m;
			this.mContinueAtkNum[ m ] = aObj.GetComponent< PuzzleHitNum >();
			this.mContinueAtkNum[ m ].transform.parent = base.transform;
			this.mContinueAtkNum[ m ].transform.localScale = new Vector3( 30f, 30f, 0f );
		}
		this.mContinueAtkSubNum = new PuzzleHitNum[ PuzzleConst.MaxContinueAtkArray ];
		aPrefab = Resources.Load( "Puzzle/HitNum" ) as GameObject;
		for ( int n = 0; n < PuzzleConst.MaxContinueAtkArray; n++ )
		{
			aObj = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
			aObj.name = "mContinueAtkSubNum" + n;
			this.mContinueAtkSubNum[ n ] = aObj.GetComponent< PuzzleHitNum >();
			this.mContinueAtkSubNum[ n ].transform.parent = base.transform;
			this.mContinueAtkSubNum[ n ].transform.localScale = new Vector3( 30f, 30f, 0f );
		}
		// Re-parenting happens after all children are built, so they keep their local offsets
		// relative to this button.
		base.transform.parent = Puzzle.Self.mUI.FindChild( "Card" ).gameObject.transform;
		base.transform.localPosition = Vector3.zero;
		base.transform.localScale = Vector3.one;
		base.transform.localEulerAngles = Vector3.zero;
		// mAtk starts at 100. ShowHint displays whatever value mAtk holds at the time.
		this.mAtk = 100;
		// Assigning zero through the properties hides both running labels until the first non-zero
		// total arrives.
		this.mNewHit = 0;
		this.mNewSubHit = 0;
		// The 3D model and its collider exist only in 3D PvE, so OnPress swaps to it only there.
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && PuzzleConst.Is3DFightNPC )
		{
			// The model hangs off an empty GameObject. This placement is only a starting point:
			// the first JPSetModelAnim call moves it to its team slot.
			this.mJPPetModel = new GameObject().AddComponent< SangoAvatar >();
			this.mJPPetModel.gameObject.name = "mJPPetModel";
			this.mJPPetModel.transform.parent = base.transform;
			this.mJPPetModel.transform.localPosition = new Vector3( -7f, -30f, -1200f );
			this.mJPPetModel.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );
			this.mJPPetModel.transform.localEulerAngles = new Vector3( 340f, 0f, 0f );
			this.mJPPetModelFirst = true;
			// The collider and the NGUI UIEventListener let a press on the 3D model reach OnPress,
			// just as a press on the portrait frame does.
			BoxCollider aCollider = this.mJPPetModel.AddComponent< BoxCollider >();
			aCollider.center = new Vector3( 0f, 160f, -250f );
			aCollider.size = new Vector3( 80f, 120f, 0f );
			UIEventListener aListener = aCollider.gameObject.AddComponent< UIEventListener >();
			aListener.onPress = new UIEventListener.BoolDelegate( this.OnPress );
		}
	}

	/// <summary>
	/// Backing field _mNewHit. The setter also refreshes the main label: zero hides it, and any
	/// other value is written as text and shown. The jump-hit coroutines assign it every frame, so
	/// the label counts up as they run.
	/// </summary>
	public int mNewHit
	{
		get
		{
			return this._mNewHit;
		}
		set
		{
			this._mNewHit = value;
			if ( value == 0 )
			{
				this.mHitBlood.gameObject.SetActive( false );
			}
			else
			{
				this.mHitBlood.text = value.ToString();
				this.mHitBlood.gameObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// Works the same way as mNewHit, but for the sub-element label mSubHitBlood.
	/// </summary>
	public int mNewSubHit
	{
		get
		{
			return this._mNewSubHit;
		}
		set
		{
			this._mNewSubHit = value;
			if ( value == 0 )
			{
				this.mSubHitBlood.gameObject.SetActive( false );
			}
			else
			{
				this.mSubHitBlood.text = value.ToString();
				this.mSubHitBlood.gameObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// Only a living pet (mHp non-zero) gets its portrait and frame reset to opaque white. A dead
	/// pet keeps its current tint. The null checks cover the time before AfterSetNpcIDProcess has
	/// cached the sprites.
	/// </summary>
	public override void StageInit()
	{
		if ( this.mPetPic != null && this.mHp != 0 )
		{
			this.mPetPic.color = new Color( 1f, 1f, 1f, 1f );
		}
		if ( this.mFramePic != null && this.mHp != 0 )
		{
			this.mFramePic.color = new Color( 1f, 1f, 1f, 1f );
		}
		base.StageInit();
	}

	/// <summary>
	/// Both running totals drop to zero at the start of each round, which also hides the two
	/// labels.
	/// </summary>
	public override void RoundInit()
	{
		base.RoundInit();
		this.mNewHit = 0;
		this.mNewSubHit = 0;
	}

	/// <summary>
	/// A pet with mNpcID 0 is an empty slot and is skipped. The skill countdown moves only in
	/// rounds with a combo above 1 or in PvE auto play. For example, mSkillRound 2 needs two such
	/// rounds to reach 0.
	/// </summary>
	public virtual void RoundFinish()
	{
		if ( this.mNpcID == 0 )
		{
			return;
		}
		if ( Puzzle.Self.mCombo > 1 || Puzzle.Self.mPvEAutoPlaying )
		{
			if ( this.mSkill != 0 )
			{
				if ( this.mSkillRound > 0 )
				{
					this.mSkillRound--;
				}
				// The !mSkillAct test stops later rounds from starting a second fade loop. FadeBtn
				// sets mSkillAct, and it stays set until DoUseSkill clears it.
				if ( this.mSkillRound == 0 && !this.mSkillAct )
				{
					// FadeBtn is started through MGameSys.DoStartCoroutine, while the button lift
					// and the model animation run on this component.
					MGameSys.DoStartCoroutine( this.FadeBtn() );
					base.StartCoroutine( this.MoveBtnUp() );
					if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && PuzzleConst.Is3DFightNPC )
					{
						base.StartCoroutine( this.JPSetModelAnim( eSangoAnim.Jump ) );
						this.JPSetSkillParticle( true );
					}
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that loads a saved unit. In PvE, an item with ID 0 hides the whole button and
	/// stops. Otherwise the base data is set and the portrait is built. The method waits for the
	/// portrait because AfterSetNpcIDProcess looks up the "SoldierFrame" child it creates.
	/// </summary>
	public virtual IEnumerator SetNPCID( TSaveItem aItem )
	{
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE )
		{
			base.gameObject.SetActive( aItem.ID != 0 );
			if ( aItem.ID == 0 )
			{
				yield break;
			}
		}
		base.SetNPCID( aItem );
		yield return base.StartCoroutine( TSoldierPicManager.Self.SetMonterPic( base.gameObject, aItem.ID, true, false, 0, this.mWeapon.ID, aItem.FWP, aItem.EMK, aItem.Mark, 0 ) );
		this.AfterSetNpcIDProcess();
		// In 3D PvE the portrait frame is hidden and the 3D model is loaded instead. The frame
		// comes back only when OnPress toggles it.
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && PuzzleConst.Is3DFightNPC )
		{
			Transform aT = base.transform.FindChild( "SoldierFrame" );
			if ( aT != null )
			{
				aT.gameObject.SetActive( false );
			}
			TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData( aItem.ID );
			yield return base.StartCoroutine( this.mJPPetModel.SetNPCID( aMonsterData.ID ) );
			// EquipAy[0] holds a 1-based index into the player's EItemAy, and 0 means no weapon.
			// For example, 3 selects EItemAy[2]. The weapon is fitted later by JPSetModelAnim.
			if ( aItem.EquipAy[ 0 ] != 0 )
			{
				TSaveEItem aWeaponEItem = GManData.mPlayer.EItemAy[ aItem.EquipAy[ 0 ] - 1 ];
				this.mJPWeaponID = aWeaponEItem.ID;
			}
			else
			{
				this.mJPWeaponID = 0;
			}
		}
		yield break;
	}

	/// <summary>
	/// Follows the same flow as the TSaveItem overload but for monster data. The model's weapon
	/// comes straight from EDataAy[0].ID, with no lookup in the player's items.
	/// </summary>
	public virtual IEnumerator SetNPCID( TFMonsterData iItem )
	{
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE )
		{
			base.gameObject.SetActive( iItem.ID != 0 );
			if ( iItem.ID == 0 )
			{
				yield break;
			}
		}
		base.SetNPCID( iItem );
		yield return base.StartCoroutine( TSoldierPicManager.Self.SetMonterPic( base.gameObject, iItem.ID, true, false, 0, this.mWeapon.ID, iItem.FWP, iItem.EMK, iItem.Mark, 0 ) );
		this.AfterSetNpcIDProcess();
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && PuzzleConst.Is3DFightNPC )
		{
			Transform aT = base.transform.FindChild( "SoldierFrame" );
			if ( aT != null )
			{
				aT.gameObject.SetActive( false );
			}
			TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData( iItem.ID );
			yield return base.StartCoroutine( this.mJPPetModel.SetNPCID( aMonsterData.ID ) );
			this.mJPWeaponID = iItem.EDataAy[ 0 ].ID;
		}
		yield break;
	}

	/// <summary>
	/// Must run after the portrait exists. The label colours come from PuzzleConst.EleColor indexed
	/// by the element's enum value. The elements are copied into every pooled number so their own
	/// colouring matches this pet.
	/// </summary>
	public void AfterSetNpcIDProcess()
	{
		this.mHitBlood.color = PuzzleConst.EleColor[ ( int )this.mElement ];
		for ( int i = 0; i < this.mEmenyHit.Length; i++ )
		{
			this.mEmenyHit[ i ].mElement = this.mElement;
		}
		this.mSubHitBlood.color = PuzzleConst.EleColor[ ( int )this.mSubElement ];
		for ( int j = 0; j < this.mSubHit.Length; j++ )
		{
			this.mSubHit[ j ].mElement = this.mSubElement;
		}
		// The continue-attack pools are walked by PuzzleConst.MaxContinueAtkArray instead of
		// Length. That is the size Awake gave them, so the two agree.
		for ( int k = 0; k < PuzzleConst.MaxContinueAtkArray; k++ )
		{
			this.mContinueAtkNum[ k ].mElement = this.mElement;
		}
		for ( int l = 0; l < PuzzleConst.MaxContinueAtkArray; l++ )
		{
			this.mContinueAtkSubNum[ l ].mElement = this.mSubElement;
		}
		// The frame is given the press and drop handlers and a collider. The portrait, border and
		// dark overlay sprites used by StageInit and FadeBtn are cached from its children.
		Transform aFrame = base.transform.FindChild( "SoldierFrame" );
		if ( aFrame != null )
		{
			aFrame.localScale = Vector3.one;
			UIEventListener aListener = aFrame.gameObject.AddComponent< UIEventListener >();
			aListener.onPress = new UIEventListener.BoolDelegate( this.OnPress );
			aListener.onDrop = new UIEventListener.ObjectDelegate( this.OnDrop );
			BoxCollider aCollider = aFrame.AddComponent< BoxCollider >();
			aCollider.center = new Vector3( -10f, 5f, -55f );
			aCollider.size = new Vector3( 110f, 110f, 0f );
			this.mPetPic = aFrame.FindChild( "Soldier" ).GetComponent< UISprite >();
			this.mFramePic = aFrame.FindChild( "Frame" ).GetComponent< UISprite >();
			this.mBackGround = aFrame.FindChild( "BlackBg" ).GetComponent< UISprite >();
			// The dark overlay starts hidden. FadeBtn shows and pulses it once the skill is ready.
			if ( this.mBackGround != null )
			{
				this.mBackGround.gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Marks the skill as ready and then pulses the overlay alpha from 1 to 0 and back, 0.7 s each
	/// way. The loop condition is checked only between full 1.4 s cycles, so after DoUseSkill
	/// clears mSkillAct, or the pet dies, the current cycle finishes before the overlay is hidden.
	/// </summary>
	public IEnumerator FadeBtn()
	{
		this.mSkillAct = true;
		if ( this.mBackGround != null )
		{
			this.mBackGround.gameObject.SetActive( true );
		}
		while ( this.mSkillAct && this.mHp != 0 )
		{
			foreach ( Color aColor in FunMono.Line( new Color( 1f, 1f, 1f, 1f ), new Color( 1f, 1f, 1f, 0f ), 0.7f ) )
			{
				if ( this.mBackGround != null )
				{
					this.mBackGround.color = aColor;
				}
				yield return null;
			}
			foreach ( Color aColor2 in FunMono.Line( new Color( 1f, 1f, 1f, 0f ), new Color( 1f, 1f, 1f, 1f ), 0.7f ) )
			{
				if ( this.mBackGround != null )
				{
					this.mBackGround.color = aColor2;
				}
				yield return null;
			}
		}
		if ( this.mBackGround != null )
		{
			this.mBackGround.gameObject.SetActive( false );
		}
		yield break;
	}

	/// <summary>
	/// Slides the button from wherever it is to 10 units above its slot position over 0.7 s. This
	/// marks a ready skill.
	/// </summary>
	public IEnumerator MoveBtnUp()
	{
		Vector3 aDest = this.GetOrigPos() + new Vector3( 0f, 10f, 0f );
		Vector3 aSour = base.transform.localPosition;
		foreach ( Vector3 aPos in FunMono.Line( aSour, aDest, 0.7f ) )
		{
			base.transform.localPosition = aPos;
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Slides the button from its current position back to its slot over 0.7 s. DoUseSkill runs
	/// this after a skill is used.
	/// </summary>
	public IEnumerator MoveBtnOrig()
	{
		Vector3 aDest = this.GetOrigPos();
		Vector3 aSour = base.transform.localPosition;
		foreach ( Vector3 aPos in FunMono.Line( aSour, aDest, 0.7f ) )
		{
			base.transform.localPosition = aPos;
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// FunMono.SinY gets the slot position as both start and end, so the motion returns to the
	/// slot. The value 20 is passed as its third argument, and DownBtn passes -10 in that place.
	/// </summary>
	public IEnumerator UpBtn( float aTime )
	{
		Vector3 aOrigPos = this.GetOrigPos();
		foreach ( Vector3 aPos in FunMono.SinY( aOrigPos, aOrigPos, 20f, aTime ) )
		{
			base.transform.localPosition = aPos;
			yield return null;
		}
		yield break;
	}

	public IEnumerator DownBtn( float aTime )
	{
		Vector3 aOrigPos = this.GetOrigPos();
		foreach ( Vector3 aPos in FunMono.SinY( aOrigPos, aOrigPos, -10f, aTime ) )
		{
			base.transform.localPosition = aPos;
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Rotates about z between +20 and -20 degrees. The first swing takes two thirds of aTime, and
	/// the return to 0 takes the last third. For example, aTime 0.3 splits into 0.2 s and 0.1 s.
	/// The slerp fractions come from FunMono.Sin.
	/// </summary>
	public IEnumerator ShakeBtn( float aTime )
	{
		Vector3 aSPos = new Vector3( 0f, 0f, 20f );
		Vector3 aEPos = new Vector3( 0f, 0f, -20f );
		foreach ( float aV in FunMono.Sin( 0, 90, aTime * 2f / 3f ) )
		{
			base.transform.localRotation = Quaternion.Slerp( Quaternion.Euler( aSPos ), Quaternion.Euler( aEPos ), aV );
			yield return null;
		}
		foreach ( float aV2 in FunMono.Sin( 90, 0, aTime / 3f ) )
		{
			base.transform.localRotation = Quaternion.Slerp( Quaternion.Euler( aEPos ), Quaternion.Euler( Vector3.zero ), 1f - aV2 );
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// The height is 20 times each value from FunMono.Sin(360, 0). The button is snapped back to
	/// its slot at the end so no offset is left behind.
	/// </summary>
	public IEnumerator DownUpBtn( float aTime )
	{
		Vector3 aOrigPos = this.GetOrigPos();
		foreach ( float aV in FunMono.Sin( 360, 0, aTime ) )
		{
			float aHigh = aV * 20f;
			base.transform.localPosition = aOrigPos + new Vector3( 0f, aHigh, 0f );
			yield return null;
		}
		base.transform.localPosition = aOrigPos;
		yield break;
	}

	/// <summary>
	/// Spins the button one full turn about z in whole-degree steps. It leaves the angle at the
	/// last value FunMono.Line yields.
	/// </summary>
	public IEnumerator CircleBtn( float aTime )
	{
		foreach ( int aV in FunMono.Line( 0, 360, aTime ) )
		{
			base.transform.localEulerAngles = new Vector3( 0f, 0f, ( float )aV );
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Has two modes. When the skill is ready and UseSkill(false) accepts it, a release while the
	/// puzzle waits for a drag opens the skill confirmation, and a press does nothing. In every
	/// other case a press shows the info hint and a release closes it.
	/// </summary>
	public virtual void OnPress( GameObject go, bool aPress )
	{
		if ( this.mSkillAct && this.UseSkill( false ) )
		{
			if ( Puzzle.Self.mState == Puzzle.eState.WaitDrag )
			{
				if ( aPress )
				{
					return;
				}
				// When GMark.Is reports mark 1 as unset on the player's GameMark, the new-user
				// guide is moved to step War_Step_Run2_6 before the confirmation opens.
				if ( !GMark.Is( GManData.mPlayer.GameMark, 1 ) )
				{
					MNewUserGuide.Self.mStep = MNewUserGuide.NewUserGuideStep.War_Step_Run2_6;
				}
				this.ShowSkillConfirm();
			}
		}
		else
		{
			if ( aPress )
			{
				this.ShowHint();
			}
			else
			{
				MInfoBox.Self.CloseInfoBox();
			}
			// In 3D PvE, each press swaps between the portrait frame and the 3D model.
			if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && PuzzleConst.Is3DFightNPC && aPress )
			{
				if ( !this.mJPPetModel.gameObject.activeSelf )
				{
					Transform aFrame = base.transform.FindChild( "SoldierFrame" );
					if ( aFrame != null )
					{
						aFrame.gameObject.SetActive( false );
					}
					this.mJPPetModel.gameObject.SetActive( true );
				}
				else
				{
					Transform aFrame = base.transform.FindChild( "SoldierFrame" );
					if ( aFrame != null )
					{
						aFrame.gameObject.SetActive( true );
					}
					this.mJPPetModel.gameObject.SetActive( false );
				}
			}
		}
	}

	public virtual void OnDrop( GameObject go, GameObject go2 )
	{
	}

	/// <summary>
	/// Builds a multi-line hint: name, element, attack, then either the skill's name, description
	/// and rounds left, or text 10223 when there is no skill.
	/// </summary>
	protected void ShowHint()
	{
		TFileMonsterDataC aMonsterData = TFileMonster.Self.mMonster.FindData( this.mNpcID );
		// An empty record keeps aSkillData non-null. Its fields are read only when mSkill is
		// non-zero, and then it has already been replaced by the lookup.
		TFileSkillDataC aSkillData = new TFileSkillDataC();
		if ( this.mSkill != 0 )
		{
			aSkillData = TFileSkill.Self.mSkill.FindData( this.mSkill );
		}
		string aText = string.Empty;
		// Indexed by the element's enum value, with index 0 left empty. An element value above 5
		// would fall outside this array.
		string[] aEleNames = new string[]
		{
			string.Empty,
			TUITextManager.Self.GetUIText( 200004 ),
			TUITextManager.Self.GetUIText( 200005 ),
			TUITextManager.Self.GetUIText( 200006 ),
			TUITextManager.Self.GetUIText( 200007 ),
			TUITextManager.Self.GetUIText( 200008 )
		};
		aText = aText + TUITextManager.Self.GetUIText( aMonsterData.NameID ) + "\n";
		aText = aText + TUITextManager.Self.GetUIText( 200003 ) + ":" + aEleNames[ ( int )this.mElement ] + "\n";
		aText = aText + TUITextManager.Self.GetUIText( 200009 ) + ":" + this.mAtk + "\n";
		if ( this.mSkill != 0 )
		{
			aText = aText + TUITextManager.Self.GetUIText( 200010 ) + ":" + TUITextManager.Self.GetUIText( aSkillData.NameID ) + "\n";
			aText = aText + TUITextManager.Self.GetUIText( aSkillData.DPTID ) + "\n";
			aText += string.Format( TUITextManager.Self.GetUIText( 200011 ), this.mSkillRound );
		}
		else
		{
			aText = aText + TUITextManager.Self.GetUIText( 200010 ) + ":" + TUITextManager.Self.GetUIText( 10223 ) + "\n";
		}
		MInfoBox.Self.ShowBox( aText, string.Empty );
	}

	/// <summary>
	/// Opens a dialog with the skill's name, description and FR value. DoUseSkill is passed as the
	/// confirm callback, so nothing is used until the player confirms.
	/// </summary>
	public void ShowSkillConfirm()
	{
		TFileSkillDataC aSkillData = TFileSkill.Self.mSkill.FindData( this.mSkill );
		string aText = string.Empty;
		aText = aText + TUITextManager.Self.GetUIText( aSkillData.NameID ) + "\n";
		aText = aText + TUITextManager.Self.GetUIText( aSkillData.DPTID ) + "\n";
		aText = aText + string.Format( TUITextManager.Self.GetUIText( 200012 ), aSkillData.FR ) + "\n";
		aText = aText + TUITextManager.Self.GetUIText( 200013 ) + "\n";
		MInfoBox.Self.ShowBox( aText, TUITextManager.Self.GetUIText( 200010 ), TUITextManager.Self.GetUIText( 200014 ), new TOnEvent( this.DoUseSkill ) );
	}

	/// <summary>
	/// UseSkill(true) applies the skill. On failure the error is logged and mSkillAct stays set, so
	/// the button stays ready. On success the ready state is cleared, which ends FadeBtn after its
	/// current cycle. The puzzle enters the Skill state, and PlayUseSkill moves it to AfterSkill
	/// when done.
	/// </summary>
	public void DoUseSkill()
	{
		bool aSuccess = this.UseSkill( true );
		if ( !aSuccess )
		{
			Debug.LogError( this.mNpcID + " use skill(" + this.mSkill + ") Error" );
			return;
		}
		this.mSkillAct = false;
		Puzzle.Self.mState = Puzzle.eState.Skill;
		base.StartCoroutine( this.MoveBtnOrig() );
		base.StartCoroutine( this.PlayUseSkill() );
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && PuzzleConst.Is3DFightNPC )
		{
			this.JPSetSkillParticle( false );
		}
	}

	/// <summary>
	/// After the base updates the element count, the main total animates toward GetAtk with combo
	/// 1. A pet with no sub attack uses the bouncing PlayJumpHit. A dual-element pet uses
	/// MainJumpHit so its label sits beside the sub label.
	/// </summary>
	public override void AddEleNum( int iNum )
	{
		base.AddEleNum( iNum );
		this.mHitBlood.gameObject.transform.localScale = PuzzleConst.HitNumScale;
		if ( this.mSubAtk == 0 )
		{
			base.StartCoroutine( this.PlayJumpHit( PuzzleHum.GetAtk( this.mAtk, this.mEleNum, 1 ) ) );
		}
		else
		{
			base.StartCoroutine( this.MainJumpHit( PuzzleHum.GetAtk( this.mAtk, this.mEleNum, 1 ) ) );
		}
	}

	/// <summary>
	/// The sub total always uses SubJumpHit, fed by the sub attack and the sub element count.
	/// </summary>
	public override void AddSubEleNum( int iNum )
	{
		base.AddSubEleNum( iNum );
		this.mSubHitBlood.gameObject.transform.localScale = PuzzleConst.SubHitScale;
		base.StartCoroutine( this.SubJumpHit( PuzzleHum.GetAtk( this.mSubAtk, this.mSubEleNum, 1 ) ) );
	}

	/// <summary>
	/// Auto-play version of AddEleNum. The attack is scaled by the player level through
	/// GetPvEAutoAtk instead of by combo count.
	/// </summary>
	public override void AddPvEAutoEleNum( int iNum )
	{
		base.AddPvEAutoEleNum( iNum );
		this.mHitBlood.gameObject.transform.localScale = PuzzleConst.HitNumScale;
		if ( this.mSubAtk == 0 )
		{
			base.StartCoroutine( this.PlayJumpHit( PuzzleHum.GetPvEAutoAtk( this.mAtk, this.mEleNum, GManData.mPlayer.LV ) ) );
		}
		else
		{
			base.StartCoroutine( this.MainJumpHit( PuzzleHum.GetPvEAutoAtk( this.mAtk, this.mEleNum, GManData.mPlayer.LV ) ) );
		}
	}

	/// <summary>
	/// Auto-play version of AddSubEleNum, using the player level in place of combo count.
	/// </summary>
	public override void AddPvEAutoSubEleNum( int iNum )
	{
		base.AddPvEAutoSubEleNum( iNum );
		this.mSubHitBlood.gameObject.transform.localScale = PuzzleConst.SubHitScale;
		base.StartCoroutine( this.SubJumpHit( PuzzleHum.GetPvEAutoAtk( this.mSubAtk, this.mSubEleNum, GManData.mPlayer.LV ) ) );
	}

	/// <summary>
	/// Recomputes the totals for the new combo count and grows the label scale from the previous
	/// combo's factor to the new one. Dual-element pets animate both labels.
	/// </summary>
	public void AddCombo( int aCombo )
	{
		if ( this.mSubAtk == 0 )
		{
			base.StartCoroutine( this.PlayJumpHit( PuzzleHum.GetAtk( this.mAtk, this.mEleNum, aCombo ) ) );
			base.StartCoroutine( this.AddComboScale( aCombo ) );
		}
		else
		{
			base.StartCoroutine( this.MainJumpHit( PuzzleHum.GetAtk( this.mAtk, this.mEleNum, aCombo ) ) );
			base.StartCoroutine( this.MainJumpHitScale( aCombo ) );
			base.StartCoroutine( this.SubJumpHit( PuzzleHum.GetAtk( this.mSubAtk, this.mSubEleNum, aCombo ) ) );
			base.StartCoroutine( this.SubJumpHitScale( aCombo ) );
		}
	}

	/// <summary>
	/// Shows auto-play totals with passive rates applied, then ORs into the puzzle flags whether
	/// leader and friend passives match. The flags are only ever set here, never cleared.
	/// </summary>
	public void JumpAtkPassiveAuto()
	{
		this.JumpAtkPassiveNum( ( float )PuzzleHum.GetPvEAutoAtk( this.mAtk, this.mEleNum, GManData.mPlayer.LV ), ( float )PuzzleHum.GetPvEAutoAtk( this.mSubAtk, this.mSubEleNum, GManData.mPlayer.LV ) );
		if ( this.mSubAtk == 0 )
		{
			if ( this.mEleNum != 0 )
			{
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveKindAtk( this.mKind );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveKindAtk( this.mKind );
			}
		}
		else
		{
			if ( this.mEleNum != 0 )
			{
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveKindAtk( this.mKind );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveKindAtk( this.mKind );
			}
			// The sub element's camp and kind checks use the last entry of Puzzle.Self.mPetBtn
			// instead of this pet's own camp and kind, matching the sub-attack scaling in
			// AtkEmeny.
			if ( this.mSubEleNum != 0 )
			{
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveEleAtkPer( this.mSubElement );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveEleAtkPer( this.mSubElement );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveCampAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mCamp );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveCampAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mCamp );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveKindAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mKind );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveKindAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mKind );
			}
		}
	}

	/// <summary>
	/// Same as JumpAtkPassiveAuto, but the totals come from GetAtk with the current combo minus
	/// one.
	/// </summary>
	public void JumpAtkPassive()
	{
		this.JumpAtkPassiveNum( ( float )PuzzleHum.GetAtk( this.mAtk, this.mEleNum, Puzzle.Self.mCombo - 1 ), ( float )PuzzleHum.GetAtk( this.mSubAtk, this.mSubEleNum, Puzzle.Self.mCombo - 1 ) );
		if ( this.mSubAtk == 0 )
		{
			if ( this.mEleNum != 0 )
			{
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveKindAtk( this.mKind );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveKindAtk( this.mKind );
			}
		}
		else
		{
			if ( this.mEleNum != 0 )
			{
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveEleAtkPer( this.mElement );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveCampAtk( this.mCamp );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveKindAtk( this.mKind );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveKindAtk( this.mKind );
			}
			if ( this.mSubEleNum != 0 )
			{
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveEleAtkPer( this.mSubElement );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveEleAtkPer( this.mSubElement );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveCampAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mCamp );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveCampAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mCamp );
				Puzzle.Self.mIsAskLeaderJump |= this.IsLeaderPassiveKindAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mKind );
				Puzzle.Self.mIsAskFriendJump |= this.IsFriendPassiveKindAtk( 
					Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mKind );
			}
		}
	}

	/// <summary>
	/// Collects 17 rate multipliers and leaves the labels unchanged when every rate is exactly 1.
	/// The main total uses slots 0, 2, 3, 4, 8, 9, 10, 14, 15 and 16. The sub total uses every slot
	/// except 0, 2 and 3.
	/// </summary>
	public void JumpAtkPassiveNum( float iEleAtk, float iSubEleAtk )
	{
		// Nothing is shown when both attacks are zero.
		if ( iEleAtk == 0f && iSubEleAtk == 0f )
		{
			return;
		}
		// Slots 11 to 13 use the sub colour rates for clear counts 3, 4 and 5, slot 5 is the
		// weapon rate keyed by sub element, and slots 6 and 7 use the last pet's camp and kind.
		float[] aRates = new float[ 17 ];
		aRates[ 0 ] = this.GetPvEPassiveEleAtkPer( this.mElement );
		aRates[ 1 ] = this.GetPvEPassiveEleAtkPer( this.mSubElement );
		aRates[ 2 ] = this.GetPvEPassiveCampAtk( this.mCamp );
		aRates[ 3 ] = this.GetPvEPassiveKindAtk( this.mKind );
		aRates[ 4 ] = this.GetCombosAtkRate( Puzzle.Self.mCombo, true );
		aRates[ 5 ] = this.GetEleWeaponAtkRate( this.mSubElement );
		ePuzzleCamp aLastCamp = Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mCamp;
		aRates[ 6 ] = this.GetPvEPassiveCampAtk( aLastCamp );
		ePuzzleNpcKind aLastKind = Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mKind;
		aRates[ 7 ] = this.GetPvEPassiveKindAtk( aLastKind );
		aRates[ 8 ] = this.GetClearEleColorAtkRate( 3 );
		aRates[ 9 ] = this.GetClearEleColorAtkRate( 4 );
		aRates[ 10 ] = this.GetClearEleColorAtkRate( 5 );
		aRates[ 11 ] = this.GetClearEleColorSubAtkRate( 3 );
		aRates[ 12 ] = this.GetClearEleColorSubAtkRate( 4 );
		aRates[ 13 ] = this.GetClearEleColorSubAtkRate( 5 );
		aRates[ 14 ] = this.GetPvEPassiveSexAtk( this.mSex );
		aRates[ 15 ] = this.GetPvEPassiveKind4Atk();
		aRates[ 16 ] = this.GetPvEPassiveFullHpDmg( Puzzle.Self.mPvEPlayer[ 0 ].mHp );
		bool aAllOne = true;
		for ( int i = 0; i < aRates.Length; i++ )
		{
			if ( aRates[ i ] != 1f )
			{
				aAllOne = false;
			}
		}
		if ( aAllOne )
		{
			return;
		}
		float aMainRate = 1f;
		float aSubRate = 1f;
		// With no sub attack only the main rate is built, so aSubRate stays 1 and SubJumpHit later
		// animates toward 0.
		if ( iSubEleAtk == 0f )
		{
			for ( int j = 0; j < aRates.Length; j++ )
			{
				// A pet with mEleNum 0 skips every slot, leaving aMainRate at 1. For example,
				// rates[0] of 1.2 and rates[4] of 1.5, with the other main slots at 1, give 1.8.
				if ( this.mEleNum != 0 && j != 1 && j != 5 && j != 6 && j != 7 && j != 11 && j != 12 && j != 13 )
				{
					aMainRate *= aRates[ j ];
				}
			}
		}
		else
		{
			for ( int k = 0; k < aRates.Length; k++ )
			{
				if ( this.mEleNum != 0 && k != 1 && k != 5 && k != 6 && k != 7 && k != 11 && k != 12 && k != 13 )
				{
					aMainRate *= aRates[ k ];
				}
				if ( this.mSubEleNum != 0 && k != 0 && k != 2 && k != 3 )
				{
					aSubRate *= aRates[ k ];
				}
			}
		}
		// Rounds half up. For example, 100 × 1.8 + 0.5 = 180.5, which floors to 180.
		base.StartCoroutine( this.MainJumpHit( Mathf.FloorToInt( iEleAtk * aMainRate + 0.5f ) ) );
		base.StartCoroutine( this.SubJumpHit( Mathf.FloorToInt( iSubEleAtk * aSubRate + 0.5f ) ) );
	}

	/// <summary>
	/// Counts the main total linearly from its current value to aDestHit over mJumpHitTime while
	/// the label bobs on a half sine. For example, going from 0 to 300 over 0.5 s runs at 600 per
	/// second, reaching 150 at 0.25 s at the top of the bob. When mCanSkip is set it stops early,
	/// leaving the partial value and position.
	/// </summary>
	public IEnumerator PlayJumpHit( int aDestHit )
	{
		float aBloodVelocity = ( float )( aDestHit - this.mNewHit ) / Puzzle.Self.mJumpHitTime;
		float aTime = 0f;
		float aAngleVelocity = Mathf.PI / Puzzle.Self.mJumpHitTime;
		float aNewAngle = 0f;
		float aNewHit = ( float )this.mNewHit;
		this.mNewHit = Mathf.FloorToInt( aNewHit );
		if ( PuzzleConst.Is3DFightNPC )
		{
			this.mHitBlood.gameObject.transform.localPosition = PuzzleConst.JPJumpHitOrigPos;
		}
		else
		{
			this.mHitBlood.gameObject.transform.localPosition = PuzzleConst.JumpHitOrigPos;
		}
		// Waits one frame after resetting the label, before any motion starts.
		yield return null;
		while ( aTime < Puzzle.Self.mJumpHitTime )
		{
			if ( Puzzle.Self.mCanSkip )
			{
				yield break;
			}
			aTime += Time.deltaTime;
			aNewAngle += aAngleVelocity * Time.deltaTime;
			aNewHit += aBloodVelocity * Time.deltaTime;
			float aVectorY;
			if ( PuzzleConst.Is3DFightNPC )
			{
				aVectorY = ( PuzzleConst.JPJumpHitJumpPos.y - PuzzleConst.JPJumpHitOrigPos.y ) * Mathf.Sin( aNewAngle );
			}
			else
			{
				aVectorY = ( PuzzleConst.JumpHitJumpPos.y - PuzzleConst.JumpHitOrigPos.y ) * Mathf.Sin( aNewAngle );
			}
			this.mHitBlood.gameObject.transform.localPosition = ( PuzzleConst.Is3DFightNPC ? PuzzleConst.JPJumpHitOrigPos : PuzzleConst.JumpHitOrigPos ) + new Vector3( 0f, aVectorY, 0f );
			this.mNewHit = Mathf.FloorToInt( aNewHit );
			yield return null;
		}
		// The exact target value and rest position are set at the end, since the accumulated float
		// can stop just short of aDestHit.
		this.mNewHit = aDestHit;
		if ( PuzzleConst.Is3DFightNPC )
		{
			this.mHitBlood.gameObject.transform.localPosition = PuzzleConst.JPJumpHitOrigPos;
		}
		else
		{
			this.mHitBlood.gameObject.transform.localPosition = PuzzleConst.JumpHitOrigPos;
		}
		yield break;
	}

	/// <summary>
	/// Lerps the main label's scale from the previous combo's factor to this combo's factor over
	/// mJumpHitTime.
	/// </summary>
	public IEnumerator AddComboScale( int aCombo )
	{
		Vector3 aSour = PuzzleConst.HitNumScale * this.GetHitScale( aCombo - 1 );
		Vector3 aDest = PuzzleConst.HitNumScale * this.GetHitScale( aCombo );
		foreach ( Vector3 aScale in FunMono.Line( aSour, aDest, Puzzle.Self.mJumpHitTime ) )
		{
			this.mHitBlood.gameObject.transform.localScale = aScale;
			yield return true;
		}
		yield break;
	}

	/// <summary>
	/// Resets the main label position, starts a one-combo pulse, and counts the total from its
	/// current value to iDestHit through FunMono.Line.
	/// </summary>
	public IEnumerator MainJumpHit( int iDestHit )
	{
		if ( PuzzleConst.Is3DFightNPC )
		{
			this.mHitBlood.gameObject.transform.localPosition = PuzzleConst.JPMainHitPos;
		}
		else
		{
			this.mHitBlood.gameObject.transform.localPosition = PuzzleConst.MainHitPos;
		}
		base.StartCoroutine( this.MainJumpHitScale( 1 ) );
		foreach ( int aHit in FunMono.Line( this.mNewHit, iDestHit, Puzzle.Self.mJumpHitTime ) )
		{
			this.mNewHit = aHit;
			yield return true;
		}
		yield break;
	}

	/// <summary>
	/// aNew starts at GetHitScale(iCombo - 1), but never below 1. It grows by aV per second toward
	/// this combo's factor, and a sine pulse is added on top. For example, factors 1.0 and 1.2 over
	/// 0.5 s give aV 0.4. For combo 1, aV is 0 and only the pulse plays.
	/// </summary>
	public IEnumerator MainJumpHitScale( int iCombo )
	{
		float aV;
		if ( iCombo == 1 )
		{
			aV = 0f;
		}
		else
		{
			aV = ( this.GetHitScale( iCombo ) - this.GetHitScale( iCombo - 1 ) ) / Puzzle.Self.mJumpHitTime;
		}
		float aNew = Mathf.Max( this.GetHitScale( iCombo - 1 ), 1f );
		foreach ( float aSinScale in FunMono.Sin( 0, 180, Puzzle.Self.mJumpHitTime ) )
		{
			this.mHitBlood.gameObject.transform.localScale = PuzzleConst.MainHitScale * ( aNew + aSinScale );
			aNew += aV * Time.deltaTime;
			yield return true;
		}
		// Snaps to the exact factor for this combo after the pulse, removing any frame-time drift.
		this.mHitBlood.gameObject.transform.localScale = PuzzleConst.MainHitScale * this.GetHitScale( iCombo );
		yield break;
	}

	/// <summary>
	/// Works like MainJumpHit, but for the sub label and mNewSubHit.
	/// </summary>
	public IEnumerator SubJumpHit( int iDestHit )
	{
		if ( PuzzleConst.Is3DFightNPC )
		{
			this.mSubHitBlood.gameObject.transform.localPosition = PuzzleConst.JPSubHitPos;
		}
		else
		{
			this.mSubHitBlood.gameObject.transform.localPosition = PuzzleConst.SubHitPos;
		}
		base.StartCoroutine( this.SubJumpHitScale( 1 ) );
		foreach ( int aHit in FunMono.Line( this.mNewSubHit, iDestHit, Puzzle.Self.mJumpHitTime ) )
		{
			this.mNewSubHit = aHit;
			yield return true;
		}
		yield break;
	}

	/// <summary>
	/// Works like MainJumpHitScale, but scales the sub label from SubHitScale.
	/// </summary>
	public IEnumerator SubJumpHitScale( int iCombo )
	{
		float aV;
		if ( iCombo == 1 )
		{
			aV = 0f;
		}
		else
		{
			aV = ( this.GetHitScale( iCombo ) - this.GetHitScale( iCombo - 1 ) ) / Puzzle.Self.mJumpHitTime;
		}
		float aNew = Mathf.Max( this.GetHitScale( iCombo - 1 ), 1f );
		foreach ( float aSinScale in FunMono.Sin( 0, 180, Puzzle.Self.mJumpHitTime ) )
		{
			this.mSubHitBlood.gameObject.transform.localScale = PuzzleConst.SubHitScale * ( aNew + aSinScale );
			aNew += aV * Time.deltaTime;
			yield return true;
		}
		this.mSubHitBlood.gameObject.transform.localScale = PuzzleConst.SubHitScale * this.GetHitScale( iCombo );
		yield break;
	}

	/// <summary>
	/// Borrows the shared particle controller for this weapon type from Puzzle.Self, moves it under
	/// this button and emits it. The motion then depends on the type, and any type not listed plays
	/// no motion.
	/// </summary>
	public void WeaponEffect()
	{
		ParticalController aLight = Puzzle.Self.mWeapAtkLight[ ( int )this.mWeapType ];
		aLight.transform.parent = base.transform;
		aLight.transform.localPosition = PuzzleConst.PvPWeapLightPos[ ( int )this.mWeapType ];
		aLight.Emit();
		// The motion lasts 0.3 s normally and 0.6 s in PvE auto play or SiegePvE.
		float aTime = 0.3f;
		if ( Puzzle.Self.mIsPvEAutoPlay )
		{
			aTime = 0.6f;
		}
		if ( MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE )
		{
			aTime = 0.6f;
		}
		switch ( this.mWeapType )
		{
		case ePuzzleWeapType.un:
			base.StartCoroutine( this.UpBtn( aTime ) );
			break;
		case ePuzzleWeapType.bow:
			base.StartCoroutine( this.DownBtn( aTime ) );
			break;
		case ePuzzleWeapType.sw:
		case ePuzzleWeapType.mace:
			base.StartCoroutine( this.ShakeBtn( aTime ) );
			break;
		case ePuzzleWeapType.hal:
			base.StartCoroutine( this.DownUpBtn( aTime ) );
			break;
		// Two coroutines run together here. One moves the position and the other the rotation, so
		// they touch different transform fields.
		case ePuzzleWeapType.gsw:
			base.StartCoroutine( this.UpBtn( aTime ) );
			base.StartCoroutine( this.ShakeBtn( aTime ) );
			break;
		case ePuzzleWeapType.stave:
			base.StartCoroutine( this.DownBtn( aTime ) );
			base.StartCoroutine( this.ShakeBtn( aTime ) );
			break;
		case ePuzzleWeapType.@or:
			base.StartCoroutine( this.CircleBtn( aTime ) );
			break;
		}
	}

	/// <summary>
	/// Plays the main attack. If there is a single target and AtkIdx is -1 (none found), it clears
	/// the total and ends. Otherwise the lights fly first, then the hit numbers and enemy reactions
	/// play, and mIsPlaying stays true until the closing wait ends. SkillAtkAnim waits on that
	/// flag.
	/// </summary>
	public override IEnumerator PlayAtkEmeny()
	{
		this.mIsPlaying = true;
		Vector3[] aSour = new Vector3[ PuzzleConst.MaxEmeny ];
		Vector3[] aDest = new Vector3[ PuzzleConst.MaxEmeny ];
		bool aFound = false;
		if ( !this.mAtkData.AllAtk && this.mAtkData.AtkIdx == -1 )
		{
			this.mNewHit = 0;
			this.mIsPlaying = false;
			yield break;
		}
		this.WeaponEffect();
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE )
		{
			if ( PuzzleConst.Is3DFightNPC )
			{
				base.StartCoroutine( this.JPSetModelAnim( eSangoAnim.SpAtk1 ) );
			}
			if ( PuzzleConst.IsEleChange )
			{
				Puzzle.Self.JPSetAllParticleAnim( eJPParticleAnim.Atk );
			}
		}
		// A single-target attack waits for its one light. An all-target attack starts one light
		// per enemy with non-zero AtkBefore and waits mAtkLightTime once, and only when at least
		// one was started.
		if ( !this.mAtkData.AllAtk )
		{
			int i = this.mAtkData.AtkIdx;
			this.GetAtkLightPos( i, ref aSour[ i ], ref aDest[ i ] );
			yield return base.StartCoroutine( this.DoAtkLight( aSour[ i ], aDest[ i ], this.mMainHitLight[ i ], this.mElement ) );
		}
		else
		{
			aFound = false;
			for ( int j = 0; j < PuzzleConst.MaxEmeny; j++ )
			{
				if ( this.mAtkData.AtkBefore[ j ] != 0 )
				{
					aFound = true;
					this.GetAtkLightPos( j, ref aSour[ j ], ref aDest[ j ] );
					base.StartCoroutine( this.DoAtkLight( aSour[ j ], aDest[ j ], this.mMainHitLight[ j ], this.mElement ) );
				}
			}
			if ( aFound )
			{
				yield return new WaitForSeconds( Puzzle.Self.mAtkLightTime );
			}
		}
		this.mNewHit = 0;
		if ( !this.mAtkData.AllAtk )
		{
			PuzzleHum.PlayAtkSound( this.mElement );
			int k = this.mAtkData.AtkIdx;
			if ( !this.mAtkData.ContinueAtk )
			{
				// The number's start velocity covers the light's path in three light-times.
				base.StartCoroutine( this.mEmenyHit[ k ].PlayHitNum( ( aDest[ k ] - aSour[ k ] ) / ( Puzzle.Self.mAtkLightTime * 3f ), aDest[ k ], this.mAtkData.AtkBefore[ k ], this.mAtkData.AtkAfter[ k ], this.mAtkData.Relation[ k ], 0.3f ) );
			}
			else
			{
				// Splits the damage evenly across several numbers started 0.1 s apart, each
				// shifted a further 0.05 down and left. For example, AtkBefore 1000 with
				// PvPContinueAtk 3 gives floor(333.83), which is 333 for each number.
				for ( int l = 0; l < PuzzleConst.PvPContinueAtk; l++ )
				{
					if ( l >= PuzzleConst.MaxContinueAtkArray )
					{
						break;
					}
					Vector3 aVelocity = ( aDest[ k ] - aSour[ k ] ) / ( Puzzle.Self.mAtkLightTime * 3f );
					float aMove = ( float )( l + 1 ) * -0.05f;
					Vector3 aNewPos = aDest[ k ] + new Vector3( aMove, aMove, 0f );
					float aAtkBefore = ( float )this.mAtkData.AtkBefore[ k ] / ( float )PuzzleConst.PvPContinueAtk;
					float aAtkAfter = ( float )this.mAtkData.AtkAfter[ k ] / ( float )PuzzleConst.PvPContinueAtk;
					base.StartCoroutine( this.mContinueAtkNum[ l ].PlayHitNum( aVelocity, aNewPos, Mathf.FloorToInt( aAtkBefore + 0.5f ), Mathf.FloorToInt( aAtkAfter + 0.5f ), this.mAtkData.Relation[ k ], 0.3f ) );
					yield return new WaitForSeconds( 0.1f );
				}
			}
			// The enemy reaction plays after every continue-attack number has started.
			this.DoAtkHit( k, this.mElement );
			// Only an enemy whose mNewHp is non-zero is asked to update its blood bar.
			if ( Puzzle.Self.mEnemy[ k ].mNewHp != 0f )
			{
				Puzzle.Self.mEnemy[ k ].mRequestUpdateBlood = true;
				if ( MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE )
				{
					Puzzle.Self.StopCoroutine( "HitedPanelAppear" );
					// Maps own HP to a panel kind 0 to 9. For example, 45 of 100 gives 4, and full
					// HP gives 10, which is clamped to 9. The running panel coroutine is stopped
					// by name first so only one plays.
					int aKind = Mathf.Min( ( int )( ( float )this.mHp / ( float )this.mMaxHp * 10f ), 9 );
					Puzzle.Self.StartCoroutine( Puzzle.Self.HitedPanelAppear( 1, Puzzle.mBloodMoveTime, aKind ) );
				}
			}
		}
		else
		{
			for ( int m = 0; m < PuzzleConst.MaxEmeny; m++ )
			{
				if ( this.mAtkData.AtkBefore[ m ] != 0 )
				{
					aFound = true;
					Vector3 aVelocity = ( aDest[ m ] - aSour[ m ] ) / ( Puzzle.Self.mAtkLightTime * 3f );
					base.StartCoroutine( this.mEmenyHit[ m ].PlayHitNum( aVelocity, aDest[ m ], this.mAtkData.AtkBefore[ m ], this.mAtkData.AtkAfter[ m ], this.mAtkData.Relation[ m ], Puzzle.Self.mJumpHitTime ) );
					this.DoAtkHit( m, this.mElement );
					if ( Puzzle.Self.mEnemy[ m ].mNewHp != 0f )
					{
						Puzzle.Self.mEnemy[ m ].mRequestUpdateBlood = true;
					}
				}
			}
			if ( aFound )
			{
				if ( MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE )
				{
					Puzzle.Self.StopCoroutine( "HitedPanelAppear" );
					int aKind = Mathf.Min( ( int )( ( float )this.mHp / ( float )this.mMaxHp * 10f ), 9 );
					Puzzle.Self.StartCoroutine( Puzzle.Self.HitedPanelAppear( 1, Puzzle.mBloodMoveTime, aKind ) );
				}
				PuzzleHum.PlayAtkSound( this.mElement );
			}
		}
		// The return to Ready and the reset of the shared particle animation happen only when no
		// particle animation is running.
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && Puzzle.Self.mJPNowParticleAnim == eJPParticleAnim.None )
		{
			if ( PuzzleConst.Is3DFightNPC )
			{
				base.StartCoroutine( this.JPSetModelAnim( eSangoAnim.Ready ) );
			}
			yield return new WaitForSeconds( 0.3f );
			if ( PuzzleConst.IsEleChange )
			{
				Puzzle.Self.JPSetAllParticleAnim( eJPParticleAnim.None );
			}
		}
		// Holds the flags for the length of the hit-number jump plus 0.3 s before clearing them.
		yield return new WaitForSeconds( Puzzle.Self.mJumpHitTime + 0.3f );
		this.mIsPlaying = false;
		this.mNewHit = 0;
		yield break;
	}

	/// <summary>
	/// Mirrors PlayAtkEmeny with the sub attack data, sub light and number pools, and the sub
	/// element. It plays SpAtk2 and does not trigger the weapon effect.
	/// </summary>
	public override IEnumerator PlaySubAtkEmeny()
	{
		this.mIsSubPlaying = true;
		Vector3[] aSour = new Vector3[ PuzzleConst.MaxEmeny ];
		Vector3[] aDest = new Vector3[ PuzzleConst.MaxEmeny ];
		bool aFound = false;
		if ( !this.mSubAtkData.AllAtk && this.mSubAtkData.AtkIdx == -1 )
		{
			this.mNewSubHit = 0;
			this.mIsSubPlaying = false;
			yield break;
		}
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE )
		{
			if ( PuzzleConst.Is3DFightNPC )
			{
				base.StartCoroutine( this.JPSetModelAnim( eSangoAnim.SpAtk2 ) );
			}
			if ( PuzzleConst.IsEleChange )
			{
				Puzzle.Self.JPSetAllParticleAnim( eJPParticleAnim.Atk );
			}
		}
		if ( !this.mSubAtkData.AllAtk )
		{
			int i = this.mSubAtkData.AtkIdx;
			this.GetAtkLightPos( i, ref aSour[ i ], ref aDest[ i ] );
			yield return base.StartCoroutine( this.DoAtkLight( aSour[ i ], aDest[ i ], this.mSubHitLight[ i ], this.mSubElement ) );
		}
		else
		{
			aFound = false;
			for ( int j = 0; j < PuzzleConst.MaxEmeny; j++ )
			{
				if ( this.mSubAtkData.AtkBefore[ j ] != 0 )
				{
					aFound = true;
					this.GetAtkLightPos( j, ref aSour[ j ], ref aDest[ j ] );
					base.StartCoroutine( this.DoAtkLight( aSour[ j ], aDest[ j ], this.mSubHitLight[ j ], this.mSubElement ) );
				}
			}
			if ( aFound )
			{
				yield return new WaitForSeconds( Puzzle.Self.mAtkLightTime );
			}
		}
		this.mNewSubHit = 0;
		if ( !this.mSubAtkData.AllAtk )
		{
			PuzzleHum.PlayAtkSound( this.mSubElement );
			int k = this.mSubAtkData.AtkIdx;
			if ( !this.mSubAtkData.ContinueAtk )
			{
				base.StartCoroutine( this.mSubHit[ k ].PlayHitNum( ( aDest[ k ] - aSour[ k ] ) / ( Puzzle.Self.mAtkLightTime * 3f ), aDest[ k ], this.mSubAtkData.AtkBefore[ k ], this.mSubAtkData.AtkAfter[ k ], this.mSubAtkData.Relation[ k ], 0.3f ) );
			}
			else
			{
				for ( int l = 0; l < PuzzleConst.PvPContinueAtk; l++ )
				{
					if ( l >= PuzzleConst.MaxContinueAtkArray )
					{
						break;
					}
					Vector3 aVelocity = ( aDest[ k ] - aSour[ k ] ) / ( Puzzle.Self.mAtkLightTime * 3f );
					float aMove = ( float )( l + 1 ) * -0.05f;
					Vector3 aNewPos = aDest[ k ] + new Vector3( aMove, aMove, 0f );
					float aAtkBefore = ( float )this.mSubAtkData.AtkBefore[ k ] / ( float )PuzzleConst.PvPContinueAtk;
					float aAtkAfter = ( float )this.mSubAtkData.AtkAfter[ k ] / ( float )PuzzleConst.PvPContinueAtk;
					base.StartCoroutine( this.mContinueAtkSubNum[ l ].PlayHitNum( aVelocity, aNewPos, Mathf.FloorToInt( aAtkBefore + 0.5f ), Mathf.FloorToInt( aAtkAfter + 0.5f ), this.mSubAtkData.Relation[ k ], 0.3f ) );
					yield return new WaitForSeconds( 0.1f );
				}
			}
			this.DoAtkHit( k, this.mSubElement );
			if ( Puzzle.Self.mEnemy[ k ].mNewHp != 0f )
			{
				Puzzle.Self.mEnemy[ k ].mRequestUpdateBlood = true;
				if ( MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE )
				{
					Puzzle.Self.StopCoroutine( "HitedPanelAppear" );
					int aKind = Mathf.Min( ( int )( ( float )this.mHp / ( float )this.mMaxHp * 10f ), 9 );
					Puzzle.Self.StartCoroutine( Puzzle.Self.HitedPanelAppear( 1, Puzzle.mBloodMoveTime, aKind ) );
				}
			}
		}
		else
		{
			for ( int m = 0; m < PuzzleConst.MaxEmeny; m++ )
			{
				if ( this.mSubAtkData.AtkBefore[ m ] != 0 )
				{
					aFound = true;
					Vector3 aVelocity = ( aDest[ m ] - aSour[ m ] ) / ( Puzzle.Self.mAtkLightTime * 3f );
					base.StartCoroutine( this.mSubHit[ m ].PlayHitNum( aVelocity, aDest[ m ], this.mSubAtkData.AtkBefore[ m ], this.mSubAtkData.AtkAfter[ m ], this.mSubAtkData.Relation[ m ], Puzzle.Self.mJumpHitTime ) );
					this.DoAtkHit( m, this.mSubElement );
					if ( Puzzle.Self.mEnemy[ m ].mNewHp != 0f )
					{
						Puzzle.Self.mEnemy[ m ].mRequestUpdateBlood = true;
					}
				}
			}
			if ( aFound )
			{
				if ( MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE )
				{
					Puzzle.Self.StopCoroutine( "HitedPanelAppear" );
					int aKind = Mathf.Min( ( int )( ( float )this.mHp / ( float )this.mMaxHp * 10f ), 9 );
					Debug.Log( "2:" + aKind );
					Puzzle.Self.StartCoroutine( Puzzle.Self.HitedPanelAppear( 1, Puzzle.mBloodMoveTime, aKind ) );
				}
				PuzzleHum.PlayAtkSound( this.mSubElement );
			}
		}
		if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE && Puzzle.Self.mJPNowParticleAnim == eJPParticleAnim.None )
		{
			if ( PuzzleConst.Is3DFightNPC )
			{
				base.StartCoroutine( this.JPSetModelAnim( eSangoAnim.Ready ) );
			}
			yield return new WaitForSeconds( 0.3f );
			if ( PuzzleConst.IsEleChange )
			{
				Puzzle.Self.JPSetAllParticleAnim( eJPParticleAnim.None );
			}
		}
		yield return new WaitForSeconds( Puzzle.Self.mJumpHitTime + 0.3f );
		this.mIsSubPlaying = false;
		this.mNewSubHit = 0;
		yield break;
	}

	/// <summary>
	/// mAlyPlayHit makes each enemy react only once until it is reset, so several pets hitting the
	/// same enemy do not restart its animation. An "SC" body plays Down when the combo is exactly
	/// 2. Element particles emit only above quality level 0.
	/// </summary>
	public void DoAtkHit( int iIndex, ePuzzleElement iEle )
	{
		if ( Puzzle.Self.mEnemy[ iIndex ].mAlyPlayHit )
		{
			return;
		}
		Puzzle.Self.mEnemy[ iIndex ].mAlyPlayHit = true;
		if ( Puzzle.Self.mCombo == 2 && Puzzle.Self.mEnemy[ iIndex ].mAvatar.mBodyType == "SC" )
		{
			Puzzle.Self.mEnemy[ iIndex ].StartCoroutine( Puzzle.Self.mEnemy[ iIndex ].mAvatar.PlayAnim( eSangoAnim.Down ) );
		}
		else
		{
			Puzzle.Self.mEnemy[ iIndex ].StartCoroutine( Puzzle.Self.mEnemy[ iIndex ].mAvatar.PlayAnim( eSangoAnim.Hited ) );
		}
		if ( QualitySettings.GetQualityLevel() != 0 )
		{
			Puzzle.Self.mEnemy[ iIndex ].SetEleEmit( iEle );
		}
	}

	/// <summary>
	/// Tags the light with the attacking element, then waits for the full Bezier flight from source
	/// to target.
	/// </summary>
	public IEnumerator DoAtkLight( Vector3 iSour, Vector3 iDest, PuzzleAtkLight iLight, ePuzzleElement iEle )
	{
		iLight.mElement = iEle;
		yield return base.StartCoroutine( iLight.DoBezierMove( iSour, iDest, Puzzle.Self.mAtkLightTime ) );
		yield break;
	}

	/// <summary>
	/// Asks every enemy to update its blood bar, then waits for this pet's main attack and each
	/// enemy's animation before DetermineAllKill runs. Enemies are checked in order, so one that
	/// starts animating after its check is not waited for again.
	/// </summary>
	public IEnumerator SkillAtkAnim()
	{
		for ( int i = 0; i < PuzzleConst.MaxEmeny; i++ )
		{
			Puzzle.Self.mEnemy[ i ].mRequestUpdateBlood = true;
		}
		while ( this.mIsPlaying )
		{
			yield return false;
		}
		foreach ( PuzzleEnemy aEnemy in Puzzle.Self.mEnemy )
		{
			while ( aEnemy.mIsAnim )
			{
				yield return true;
			}
		}
		Puzzle.Self.DetermineAllKill();
		yield break;
	}

	public override IEnumerator PlayUseSkill()
	{
		// Clears seven per-element sound flags before the base skill plays, so each element's
		// sound can play once during this skill.
		Puzzle.Self.mAlyPlayElementSound = new bool[ 7 ];
		yield return base.StartCoroutine( base.PlayUseSkill() );
		Puzzle.Self.mState = Puzzle.eState.AfterSkill;
		yield break;
	}

	public override bool SkillAtk( int iAtk, bool iCalDef, bool iCalEle )
	{
		return base.SkillAtk( iAtk, iCalDef, iCalEle );
	}

	/// <summary>
	/// Heals exactly the HP that PvE player 0 is missing. For example, 700 of 1000 heals 300. At
	/// full HP the &amp;&amp; skips SkillHeal and returns false.
	/// </summary>
	public override bool SkillHealMaxHp( bool iIsUse )
	{
		int aLostHp = Puzzle.Self.mPvEPlayer[ 0 ].mMaxHp - Puzzle.Self.mPvEPlayer[ 0 ].mHp;
		return aLostHp > 0 && this.SkillHeal( iIsUse, aLostHp );
	}

	/// <summary>
	/// Computes the main and sub attack for the current mode, zeroes them under stop buffs, picks
	/// targets, and deals damage through AtkHum and SubAtkHum. The chosen indices are stored in
	/// mAtkData and mSubAtkData for the play coroutines.
	/// </summary>
	public void AtkEmeny()
	{
		int aAtk = 0;
		int aSubAtk = 0;
		switch ( MMapChanSys.Self.mMode )
		{
		case ePuzzleMode.PvE:
			if ( Puzzle.Self.mPvEAutoPlaying )
			{
				aAtk = PuzzleHum.GetPvEAutoAtk( this.mAtk, this.mEleNum, GManData.mPlayer.LV );
				aSubAtk = PuzzleHum.GetPvEAutoAtk( this.mSubAtk, this.mSubEleNum, GManData.mPlayer.LV );
			}
			else
			{
				aAtk = PuzzleHum.GetAtk( this.mAtk, this.mEleNum, Puzzle.Self.mCombo - 1 );
				aSubAtk = PuzzleHum.GetAtk( this.mSubAtk, this.mSubEleNum, Puzzle.Self.mCombo - 1 );
			}
			// Each multiplier is applied and rounded half up on its own, so the order of the steps
			// changes the result. For example, 200 × 1.5 gives 300 before the next rate is
			// applied.
			aAtk = Mathf.FloorToInt( ( float )aAtk * this.GetPvEPassiveFullHpDmg( Puzzle.Self.mPvEPlayer[ 0 ].mHp ) + 0.5f );
			aSubAtk = Mathf.FloorToInt( ( float )aSubAtk * this.GetPvEPassiveFullHpDmg( Puzzle.Self.mPvEPlayer[ 0 ].mHp ) + 0.5f );
			aAtk = Mathf.FloorToInt( ( float )aAtk * this.GetPvEHpReducePerAtkAdd( 20, Puzzle.Self.mPvEPlayer[ 0 ].mHp ) + 0.5f );
			aSubAtk = Mathf.FloorToInt( ( float )aSubAtk * this.GetPvEHpReducePerAtkAdd( 20, Puzzle.Self.mPvEPlayer[ 0 ].mHp ) + 0.5f );
			ePuzzleCamp aLastCamp = Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mCamp;
			ePuzzleNpcKind aLastKind = Puzzle.Self.mPetBtn[ Puzzle.Self.mPetBtn.Length - 1 ].mKind;
			aAtk = Mathf.FloorToInt( ( float )aAtk * this.GetPvEPassiveEleAtkPer( this.mElement ) * this.GetPvEPassiveCampAtk( this.mCamp ) * this.GetPvEPassiveKindAtk( this.mKind ) * this.GetPvEPassiveSexAtk( this.mSex ) * this.GetPvEPassiveKind4Atk() + 0.5f );
			// The sub attack takes its element rate from the sub element, and its camp and kind
			// rates from the last pet in mPetBtn.
			aSubAtk = Mathf.FloorToInt( ( float )aSubAtk * this.GetPvEPassiveEleAtkPer( this.mSubElement ) * this.GetPvEPassiveCampAtk( aLastCamp ) * this.GetPvEPassiveKindAtk( aLastKind ) * this.GetPvEPassiveSexAtk( this.mSex ) * this.GetPvEPassiveKind4Atk() + 0.5f );
			// The weapon element rate is applied only to the sub attack and takes the sub element as
			// its key, as slot 5 of JumpAtkPassiveNum does.
			aSubAtk = Mathf.FloorToInt( ( float )aSubAtk * this.GetEleWeaponAtkRate( this.mSubElement ) + 0.5f );
			// The clear-colour counts are refreshed before the rates that read them.
			this.CountClearEleColor();
			// Each count from 3 to 5 whose main rate differs from 1 scales the main attack by that
			// rate, and the sub attack by the product of both rates.
			for ( byte aCount = 3; aCount <= 5; aCount++ )
			{
				float aColorRate = this.GetClearEleColorAtkRate( aCount );
				float aSubColorRate = this.GetClearEleColorSubAtkRate( aCount );
				if ( aColorRate != 1f )
				{
					aAtk = Mathf.FloorToInt( ( float )aAtk * aColorRate + 0.5f );
					aSubAtk = Mathf.FloorToInt( ( float )aSubAtk * aColorRate * aSubColorRate + 0.5f );
				}
			}
			aAtk = Mathf.FloorToInt( ( float )aAtk * this.GetCombosAtkRate( Puzzle.Self.mCombo - 1, false ) + 0.5f );
			aSubAtk = Mathf.FloorToInt( ( float )aSubAtk * this.GetCombosAtkRate( Puzzle.Self.mCombo - 1, false ) + 0.5f );
			break;
		case ePuzzleMode.PvP:
			// Attacks at every enemy are halved and rounded half up. For example, 301 becomes 151.
			aAtk = PuzzleHum.GetPvPAtk( this.mAtk, this.mAddMainEle );
			if ( this.mAtkData.AllAtk )
			{
				aAtk = Mathf.FloorToInt( ( float )aAtk / 2f + 0.5f );
			}
			aSubAtk = PuzzleHum.GetPvPAtk( this.mSubAtk, this.mAddSubEle );
			if ( this.mAtkData.AllAtk )
			{
				aSubAtk = Mathf.FloorToInt( ( float )aSubAtk / 2f + 0.5f );
			}
			// DSPVPChangeAtk may rewrite both values through its out parameters.
			PuzzlePvP.DSPVPChangeAtk( this.mElement, this.mSubElement, this.mCamp, aAtk, aSubAtk, out aAtk, out aSubAtk );
			break;
		case ePuzzleMode.SiegePvE:
			aAtk = PuzzleHum.GetPvPAtk( this.mAtk, this.mAddMainEle );
			if ( this.mAtkData.AllAtk )
			{
				aAtk = Mathf.FloorToInt( ( float )aAtk / 2f + 0.5f );
			}
			aSubAtk = PuzzleHum.GetPvPAtk( this.mSubAtk, this.mAddSubEle );
			if ( this.mAtkData.AllAtk )
			{
				aSubAtk = Mathf.FloorToInt( ( float )aSubAtk / 2f + 0.5f );
			}
			break;
		case ePuzzleMode.Boss:
			aAtk = PuzzleHum.GetPvPAtk( this.mAtk, this.mAddMainEle );
			if ( this.mAtkData.AllAtk )
			{
				aAtk = Mathf.FloorToInt( ( float )aAtk / 2f + 0.5f );
			}
			aSubAtk = PuzzleHum.GetPvPAtk( this.mSubAtk, this.mAddSubEle );
			if ( this.mAtkData.AllAtk )
			{
				aSubAtk = Mathf.FloorToInt( ( float )aSubAtk / 2f + 0.5f );
			}
			// Boss skill 1 cancels any attack whose element matches enemy 0's element. Boss skill
			// 2 cancels both attacks when this pet's camp matches enemy 0's camp.
			if ( GMsgWar.mBossSkill == 1 )
			{
				if ( this.mElement == Puzzle.Self.mEnemy[ 0 ].mElement )
				{
					aAtk = 0;
				}
				if ( this.mSubElement == Puzzle.Self.mEnemy[ 0 ].mElement )
				{
					aSubAtk = 0;
				}
			}
			else if ( GMsgWar.mBossSkill == 2 )
			{
				if ( this.mCamp == Puzzle.Self.mEnemy[ 0 ].mCamp )
				{
					aAtk = 0;
					aSubAtk = 0;
				}
			}
			break;
		}
		bool aCanAtk = true;
		// Buffs on this pet itself can zero both attacks before any target is chosen.
		this.CheckStopEleMoveBossBuff( ref aAtk, ref aSubAtk );
		this.CheckStopKindMoveBossBuff( ref aAtk, ref aSubAtk );
		if ( aAtk != 0 )
		{
			if ( this.mAtkData.AllAtk )
			{
				// Every enemy slot is hit. A target carrying buff effect 338 still receives the
				// AtkHum call, but with 0 attack.
				for ( int i = 0; i < PuzzleConst.MaxEmeny; i++ )
				{
					int aPetAtk = aAtk;
					PuzzleHum aTarget = Puzzle.Self.mEnemy[ i ];
					aCanAtk = this.CheckEleAtkBossBuff( aTarget, aAtk );
					if ( PuzzleSkill.IsHaveBuffEff( aTarget, 338 ) )
					{
						aPetAtk = 0;
					}
					if ( aCanAtk )
					{
						this.AtkHum( aPetAtk, aTarget );
					}
				}
			}
			else
			{
				// In PvE the player's chosen target is kept while it is alive. Otherwise
				// GetAtkTacticIdx picks a target by element. An index of -1 means no target, so no
				// attack is dealt.
				if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE )
				{
					if ( Puzzle.Self.mTargetIdx != -1 )
					{
						if ( Puzzle.Self.mEnemy[ Puzzle.Self.mTargetIdx ].mHp != 0 )
						{
							this.mAtkData.AtkIdx = Puzzle.Self.mTargetIdx;
						}
						else
						{
							this.mAtkData.AtkIdx = this.GetAtkTacticIdx( this.mElement );
						}
					}
					else
					{
						this.mAtkData.AtkIdx = this.GetAtkTacticIdx( this.mElement );
					}
				}
				else
				{
					this.mAtkData.AtkIdx = this.GetAtkTacticIdx( this.mElement );
				}
				if ( this.mAtkData.AtkIdx != -1 )
				{
					int aPetAtk = aAtk;
					PuzzleHum aTarget = Puzzle.Self.mEnemy[ this.mAtkData.AtkIdx ];
					aCanAtk = this.CheckEleAtkBossBuff( aTarget, aAtk );
					if ( PuzzleSkill.IsHaveBuffEff( aTarget, 338 ) )
					{
						aPetAtk = 0;
					}
					if ( aCanAtk )
					{
						this.AtkHum( aPetAtk, aTarget );
					}
				}
			}
		}
		if ( aSubAtk != 0 )
		{
			if ( this.mSubAtkData.AllAtk )
			{
				for ( int j = 0; j < PuzzleConst.MaxEmeny; j++ )
				{
					int aPetSubAtk = aSubAtk;
					PuzzleHum aTarget = Puzzle.Self.mEnemy[ j ];
					aCanAtk = this.CheckSubEleAtkBossBuff( aTarget, aSubAtk );
					if ( PuzzleSkill.IsHaveBuffEff( aTarget, 338 ) )
					{
						aPetSubAtk = 0;
					}
					if ( aCanAtk )
					{
						this.SubAtkHum( aPetSubAtk, aTarget );
					}
				}
			}
			else
			{
				if ( MMapChanSys.Self.mMode == ePuzzleMode.PvE )
				{
					// As for the main attack, the chosen target is used only while it is alive.
					if ( Puzzle.Self.mTargetIdx != -1 && Puzzle.Self.mEnemy[ Puzzle.Self.mTargetIdx ].mHp != 0 )
					{
						this.mSubAtkData.AtkIdx = Puzzle.Self.mTargetIdx;
					}
					else
					{
						this.mSubAtkData.AtkIdx = this.GetAtkTacticIdx( this.mSubElement );
					}
				}
				else
				{
					this.mSubAtkData.AtkIdx = this.GetAtkTacticIdx( this.mSubElement );
				}
				if ( this.mSubAtkData.AtkIdx != -1 )
				{
					int aPetSubAtk = aSubAtk;
					PuzzleHum aTarget = Puzzle.Self.mEnemy[ this.mSubAtkData.AtkIdx ];
					aCanAtk = this.CheckSubEleAtkBossBuff( aTarget, aSubAtk );
					if ( PuzzleSkill.IsHaveBuffEff( aTarget, 338 ) )
					{
						aPetSubAtk = 0;
					}
					if ( aCanAtk )
					{
						this.SubAtkHum( aPetSubAtk, aTarget );
					}
				}
			}
		}
	}

	/// <summary>
	/// Each of the five main elements maps to one buff ID. If this pet carries that buff, both
	/// attacks become 0.
	/// </summary>
	public void CheckStopEleMoveBossBuff( ref int iAtk, ref int iSubAtk )
	{
		switch ( this.mElement )
		{
		case ePuzzleElement.Wood:
			if ( PuzzleSkill.IsHaveBuffEff( this, 311 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleElement.Fire:
			if ( PuzzleSkill.IsHaveBuffEff( this, 309 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleElement.Water:
			if ( PuzzleSkill.IsHaveBuffEff( this, 310 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleElement.Bright:
			if ( PuzzleSkill.IsHaveBuffEff( this, 312 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleElement.Dark:
			if ( PuzzleSkill.IsHaveBuffEff( this, 313 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Each listed kind maps to one buff ID that zeroes both attacks. Kinds not listed are never
	/// stopped here.
	/// </summary>
	public void CheckStopKindMoveBossBuff( ref int iAtk, ref int iSubAtk )
	{
		switch ( this.mKind )
		{
		case ePuzzleNpcKind.Average:
			if ( PuzzleSkill.IsHaveBuffEff( this, 331 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleNpcKind.Support:
			if ( PuzzleSkill.IsHaveBuffEff( this, 334 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleNpcKind.Attack:
			if ( PuzzleSkill.IsHaveBuffEff( this, 332 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleNpcKind.Defence:
			if ( PuzzleSkill.IsHaveBuffEff( this, 333 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleNpcKind.Spirit:
			if ( PuzzleSkill.IsHaveBuffEff( this, 330 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleNpcKind.Evolution:
			if ( PuzzleSkill.IsHaveBuffEff( this, 335 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		case ePuzzleNpcKind.Strong:
			if ( PuzzleSkill.IsHaveBuffEff( this, 336 ) )
			{
				iAtk = 0;
				iSubAtk = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Has effect only in PvE. When the target carries buff effect 301, 302 or 303, an attack is
	/// refused if the target's mBuff slots match its element. Each element checks four of slots 195
	/// to 199 and skips one: Wood skips 195, Fire 197, Water 196, Dark 198 and Bright 199. A
	/// non-zero slot 194 also refuses.
	/// </summary>
	public bool CheckEleAtkBossBuff( PuzzleHum iBoss, int iPetAtk )
	{
		if ( MMapChanSys.Self.mMode != ePuzzleMode.PvE )
		{
			return true;
		}
		if ( PuzzleSkill.IsHaveBuffEff( iBoss, 301 ) || PuzzleSkill.IsHaveBuffEff( iBoss, 302 ) || PuzzleSkill.IsHaveBuffEff( iBoss, 303 ) )
		{
			switch ( iBoss.mElement )
			{
			case ePuzzleElement.Wood:
				if ( iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					return false;
				}
				break;
			case ePuzzleElement.Fire:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					return false;
				}
				break;
			case ePuzzleElement.Water:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					return false;
				}
				break;
			case ePuzzleElement.Dark:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					return false;
				}
				break;
			case ePuzzleElement.Bright:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f )
				{
					return false;
				}
				break;
			}
			switch ( iBoss.mElement )
			{
			case ePuzzleElement.Wood:
				if ( iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					iBoss.SkillHeal( true, iPetAtk );
					return false;
				}
				break;
			case ePuzzleElement.Fire:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					iBoss.SkillHeal( true, iPetAtk );
					return false;
				}
				break;
			case ePuzzleElement.Water:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					iBoss.SkillHeal( true, iPetAtk );
					return false;
				}
				break;
			case ePuzzleElement.Dark:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
				{
					iBoss.SkillHeal( true, iPetAtk );
					return false;
				}
				break;
			case ePuzzleElement.Bright:
				if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f )
				{
					iBoss.SkillHeal( true, iPetAtk );
					return false;
				}
				break;
			}
			if ( iBoss.mBuff[ 194 ] != 0f )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Keyed on the target's sub element, and without the 301 to 303 gate or the slot 194 check. A
	/// sub element outside the five listed always passes.
	/// </summary>
	public bool CheckSubEleAtkBossBuff( PuzzleHum iBoss, int iPetSubAtk )
	{
		if ( MMapChanSys.Self.mMode != ePuzzleMode.PvE )
		{
			return true;
		}
		switch ( iBoss.mSubElement )
		{
		case ePuzzleElement.Wood:
			if ( iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				return false;
			}
			break;
		case ePuzzleElement.Fire:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				return false;
			}
			break;
		case ePuzzleElement.Water:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				return false;
			}
			break;
		case ePuzzleElement.Dark:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				return false;
			}
			break;
		case ePuzzleElement.Bright:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f )
			{
				return false;
			}
			break;
		}
		switch ( iBoss.mSubElement )
		{
		case ePuzzleElement.Wood:
			if ( iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				iBoss.SkillHeal( true, iPetSubAtk );
				return false;
			}
			break;
		case ePuzzleElement.Fire:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				iBoss.SkillHeal( true, iPetSubAtk );
				return false;
			}
			break;
		case ePuzzleElement.Water:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 198 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				iBoss.SkillHeal( true, iPetSubAtk );
				return false;
			}
			break;
		case ePuzzleElement.Dark:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 199 ] != 0f )
			{
				iBoss.SkillHeal( true, iPetSubAtk );
				return false;
			}
			break;
		case ePuzzleElement.Bright:
			if ( iBoss.mBuff[ 195 ] != 0f || iBoss.mBuff[ 197 ] != 0f || iBoss.mBuff[ 196 ] != 0f || iBoss.mBuff[ 198 ] != 0f )
			{
				iBoss.SkillHeal( true, iPetSubAtk );
				return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// The world position of the button, moved 0.1 toward negative z.
	/// </summary>
	public override Vector3 mPosition()
	{
		return base.gameObject.transform.position + new Vector3( 0f, 0f, -0.1f );
	}

	/// <summary>
	/// Slots are 106 units apart, starting at x -256 and y 115. For example, index 2 gives (-44,
	/// 115, 0).
	/// </summary>
	public virtual Vector3 GetOrigPos()
	{
		return new Vector3( -256f, 115f, 0f ) + new Vector3( 106f, 0f, 0f ) * ( float )this.mIndex;
	}

	public void UpdatePos()
	{
		base.transform.localPosition = this.GetOrigPos();
	}

	/// <summary>
	/// Slides to the slot only when the button is not already there, so no frames are spent when it
	/// is in place.
	/// </summary>
	public IEnumerator MoveCorrectPos( float aTime )
	{
		Vector3 aDestPos = this.GetOrigPos();
		if ( aDestPos != base.transform.localPosition )
		{
			foreach ( Vector3 aPos in FunMono.Line( base.transform.localPosition, aDestPos, aTime ) )
			{
				base.transform.localPosition = aPos;
				yield return true;
			}
		}
		yield break;
	}

	/// <summary>
	/// Plays iAnim on the model, and only in 3D PvE. The first call plays the animation, then moves
	/// the model to its team slot and fits its weapon, which is why it plays the animation a second
	/// time.
	/// </summary>
	public IEnumerator JPSetModelAnim( eSangoAnim iAnim )
	{
		if ( MMapChanSys.Self.mMode != ePuzzleMode.PvE )
		{
			yield break;
		}
		if ( !PuzzleConst.Is3DFightNPC )
		{
			yield break;
		}
		yield return base.StartCoroutine( this.mJPPetModel.PlayAnim( iAnim ) );
		// The first call plays the animation, then places the model at its team slot and fits its
		// weapon. For that reason the first call plays the animation a second time.
		if ( this.mJPPetModelFirst )
		{
			// JPPetPos, JPPetRot and JPPetBoxPos are indexed by team slot, so only 0 to 5 are
			// used. The default of -1 keeps the placement from Awake.
			if ( this.mJPTeamIndex > -1 && this.mJPTeamIndex < 6 )
			{
				this.mJPPetModel.transform.localPosition = PuzzleConst.JPPetPos[ this.mJPTeamIndex ];
				this.mJPPetModel.transform.localEulerAngles = PuzzleConst.JPPetRot[ this.mJPTeamIndex ];
				this.mJPPetModel.GetComponent< BoxCollider >().center = PuzzleConst.JPPetBoxPos[ this.mJPTeamIndex ];
			}
			this.mJPPetModelFirst = false;
			// A weapon ID of 0 means no weapon, so nothing is fitted.
			if ( this.mJPWeaponID != 0 )
			{
				yield return base.StartCoroutine( this.mJPPetModel.SetWeapon( ( ushort )this.mJPWeaponID, PuzzleConst.IsWeaponLight ) );
			}
			yield return base.StartCoroutine( this.mJPPetModel.PlayAnim( iAnim ) );
		}
		yield break;
	}

	/// <summary>
	/// Creates the charge particle under the model on first use and keeps it for reuse, then shows
	/// it when the skill is ready and hides it once the skill is used.
	/// </summary>
	public void JPSetSkillParticle( bool iCanUse )
	{
		if ( MMapChanSys.Self.mMode != ePuzzleMode.PvE )
		{
			return;
		}
		if ( !PuzzleConst.Is3DFightNPC )
		{
			return;
		}
		if ( iCanUse )
		{
			if ( this.mJPSkillParticle == null )
			{
				GameObject aPrefab = Resources.Load( "Puzzle/charge 01" ) as GameObject;
				aPrefab.transform.localScale = new Vector3( 0.1f, 0.1f, 0.1f );
				this.mJPSkillParticle = UnityEngine.Object.Instantiate( aPrefab ) as GameObject;
				this.mJPSkillParticle.transform.parent = this.mJPPetModel.transform;
				this.mJPSkillParticle.transform.localScale = new Vector3( 0.1f, 0.1f, 0.1f );
				this.mJPSkillParticle.transform.localPosition = new Vector3( 0f, 50f, 10f );
			}
			if ( this.mJPSkillParticle != null )
			{
				this.mJPSkillParticle.SetActive( true );
			}
		}
		else if ( this.mJPSkillParticle != null )
		{
			this.mJPSkillParticle.SetActive( false );
		}
	}

	private void SetWeaponLight( bool iVisible )
	{
	}

	/// <summary>
	/// True while PlayAtkEmeny runs. SkillAtkAnim waits for it to clear.
	/// </summary>
	public bool mIsPlaying;

	/// <summary>
	/// True while PlaySubAtkEmeny runs.
	/// </summary>
	public bool mIsSubPlaying;

	private int _mNewHit;

	private int _mNewSubHit;

	/// <summary>
	/// Set by FadeBtn when the skill cooldown ends and cleared by DoUseSkill. While set, OnPress
	/// offers the skill instead of the hint.
	/// </summary>
	public bool mSkillAct;

	/// <summary>
	/// Cached from SoldierFrame/Soldier by AfterSetNpcIDProcess, so it is null before that runs.
	/// </summary>
	public UISprite mPetPic;

	protected UISprite mFramePic;

	/// <summary>
	/// The dark overlay pulsed by FadeBtn while the skill is ready.
	/// </summary>
	private UISprite mBackGround;

	/// <summary>
	/// Shows the running main total from mNewHit and is hidden at zero.
	/// </summary>
	protected UILabel mHitBlood;

	protected UILabel mSubHitBlood;

	/// <summary>
	/// One light per enemy slot, indexed like Puzzle.Self.mEnemy.
	/// </summary>
	private PuzzleAtkLight[] mMainHitLight;

	private PuzzleAtkLight[] mSubHitLight;

	/// <summary>
	/// Exists only in 3D PvE, and stays null in every other mode.
	/// </summary>
	private SangoAvatar mJPPetModel;

	/// <summary>
	/// Makes the first JPSetModelAnim call place the model and fit its weapon.
	/// </summary>
	private bool mJPPetModelFirst = true;

	private GameObject mJPSkillParticle;

	/// <summary>
	/// The model's team slot. Values 0 to 5 select a placement, and anything else keeps the
	/// default.
	/// </summary>
	public int mJPTeamIndex = -1;

	/// <summary>
	/// The weapon fitted to the model on its first animation, where 0 means none.
	/// </summary>
	private int mJPWeaponID;

	private bool mJPWeaponLightFirst = true;
}
