using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy of the battle: its 3D model, its HP label that counts down to the HP after a hit,
/// and the element light of the hits it takes; a tap makes it the pets' target.
/// </summary>
public class PuzzleEnemy : PuzzleHum
{
	public SangoAvatar mAvatar;
	/// <summary>True while the HP label counts down.</summary>
	public bool mIsAnim;
	public bool mRequestUpdateBlood;
	/// <summary>True once the enemy played its hit this round.</summary>
	public bool mAlyPlayHit;

	UILabel mBlood;
	ParticalController mEleEmit;
	int mShowHp;

	void Awake()
	{
		mAvatar = this.FindChild("Avatar").gameObject.AddComponent<SangoAvatar>();
		mBlood = this.GetComponent<UILabel>("Blood");
		mEleEmit = this.FindChild("EleEmit").gameObject.AddComponent<ParticalController>();
		mEleEmit.gameObject.SetActive(false);
		UIEventListener.Get(gameObject).onClick = TargetEvent;
	}

	public override void StageInit()
	{
		base.StageInit();
		mShowHp = mHp;
		mBlood.text = mShowHp + "/" + mMaxHp;
		if (mNpcID != 0)
			StartCoroutine(mAvatar.SetNPCID(mNpcID));
	}

	public override void RoundInit()
	{
		base.RoundInit();
		mAlyPlayHit = false;
	}

	void TargetEvent(GameObject iObj)
	{
		if (mHp != 0)
			Puzzle.Self.mTargetIdx = mIndex;
	}

	/// <summary>
	/// The hit's element light.
	/// </summary>
	public void SetEleEmit(ePuzzleElement iEle)
	{
		mEleEmit.GetComponent<UISprite>().color = PuzzleConst.EleColor[(int)iEle];
		mEleEmit.Emit();
	}

	void Update()
	{
		// A downed enemy gets no request; its label still goes to 0 and it falls.
		if (mRequestUpdateBlood || (mHp == 0 && mShowHp != 0 && !mIsAnim))
		{
			mRequestUpdateBlood = false;
			StartCoroutine(UpdateBlood());
		}
	}

	IEnumerator UpdateBlood()
	{
		mIsAnim = true;
		foreach (int aHp in FunMono.Line(mShowHp, (int)mNewHp, Puzzle.mBloodMoveTime))
		{
			mShowHp = aHp;
			mBlood.text = mShowHp + "/" + mMaxHp;
			yield return null;
		}
		if (mHp == 0)
			yield return StartCoroutine(mAvatar.PlayAnim(eSangoAnim.Down));
		mIsAnim = false;
	}
}
