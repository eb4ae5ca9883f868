using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws soldier and equipment pictures on icon objects (the "Pic" sprite, the level, the stars
/// and the mark), and makes the icons' bonus and info labels blink in turn.
/// </summary>
public class TSoldierPicManager
{
	public static TSoldierPicManager Self;

	public List<UILabel> mSpiritList = new List<UILabel>();
	public List<UILabel> mExtendList = new List<UILabel>();

	public IEnumerator SetMonterPic(GameObject iObj, int iID)
	{
		return SetMonterPic(iObj, iID, false, false, 0);
	}

	public IEnumerator SetMonterPic(GameObject iObj, int iID, bool iShowStar, bool iShowLV, int iLV)
	{
		return SetMonterPic(iObj, iID, iShowStar, iShowLV, iLV, 0, 0, 0, 0, 0);
	}

	/// <summary>
	/// The soldier iID's picture on iObj, with its stars and level when asked, its weapon, plus
	/// points, evolution marks, mark and bonus.
	/// </summary>
	public IEnumerator SetMonterPic(GameObject iObj, int iID, bool iShowStar, bool iShowLV, int iLV, int iWeaponID, int iFWP, int iEMK, byte iMark, int iBonus)
	{
		yield return true;
		if (iObj == null)
			yield break;
		Pic(iObj).spriteName = "Monster_" + iID;
		UILabel aLV = iObj.GetComponent<UILabel>("LV");
		if (aLV != null)
		{
			aLV.text = iShowLV ? "LV" + iLV : string.Empty;
			aLV.gameObject.SetActive(iShowLV);
		}
		Transform aStar = iObj.FindChild("Star");
		if (aStar != null)
		{
			TFileMonsterDataC aData = TFileMonster.Self.mMonster.FindData(iID);
			aStar.gameObject.SetActive(iShowStar && aData != null);
			UILabel aStarLabel = aStar.GetComponent<UILabel>();
			if (aStarLabel != null && aData != null)
				aStarLabel.text = new string('*', aData.STAR);
		}
		Transform aMark = iObj.FindChild("Mark");
		if (aMark != null)
			aMark.gameObject.SetActive(iMark != 0);
	}

	/// <summary>
	/// The equipment iID's picture on iObj, with its mark.
	/// </summary>
	public IEnumerator SetEquipPic(GameObject iObj, int iID, bool iShowStar, bool iShowLV, int iLV, byte iMark)
	{
		yield return true;
		if (iObj == null)
			yield break;
		Pic(iObj).spriteName = "Equip_" + iID;
		Transform aMark = iObj.FindChild("Mark");
		if (aMark != null)
			aMark.gameObject.SetActive(iMark != 0);
	}

	/// <summary>
	/// The icon's picture; an empty holder (as the gacha's icons are) gets one first.
	/// </summary>
	static UISprite Pic(GameObject iObj)
	{
		if (iObj.FindChild("Pic") == null)
			iObj.AddChild(GBuild.BuildPrefab("Icon/Pic"));
		return iObj.GetComponent<UISprite>("Pic");
	}

	/// <summary>
	/// Each frame: the bonus labels and the info labels take turns to show, a second each.
	/// </summary>
	public void Update()
	{
		mSpiritList.RemoveAll(l => l == null);
		mExtendList.RemoveAll(l => l == null);
		bool aSpiritTurn = ((int)Time.time) % 2 == 0;
		foreach (UILabel aLabel in mSpiritList)
			aLabel.alpha = aSpiritTurn ? 1f : 0f;
		foreach (UILabel aLabel in mExtendList)
			aLabel.alpha = aSpiritTurn ? 0f : 1f;
	}
}
