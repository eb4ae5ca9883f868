using System.Collections;
using UnityEngine;

/// <summary>
/// The gacha menu; mKachaMode and mKind tell the gacha lobby where it was entered from and which draw.
/// Its machines (rare, friend points, silver, diamond) lead to the gacha lobby; the card packs
/// button opens the card pack shop.
/// </summary>
public class MKachaUI : MBaseUI
{
	public static eKachaMode mKachaMode = eKachaMode.None;
	public static int mKind;

	/// <summary>Each machine's button, its draw kind and its title text.</summary>
	static readonly string[] sBtnAy = { "RareBtn", "FriendBtn", "SilverBtn", "DiamondBtn" };
	static readonly int[] sKindAy = { 1, 2, 3, 10 };
	static readonly int[] sTextAy = { 10053, 10054, 10055, 200767 };

	public override void Init()
	{
		for (int i = 0; i < sBtnAy.Length; i++)
		{
			UIButtonMessage aBtn = this.SetBtn(sBtnAy[i], "KachaEvent", sTextAy[i]);
			aBtn.AddComponent<MItem>().mID = sKindAy[i];
		}
		this.SetBtn("CardPackageBtn", "CardPackageEvent", 200508);
	}


	/// <summary>
	/// Shows the gacha menu with the back button to the lobby.
	/// </summary>
	public void ToKacha()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	/// <summary>
	/// The machine clicked (its MItem holds the draw kind): the map changes to the gacha room.
	/// </summary>
	public void KachaEvent(GameObject iObj)
	{
		mKachaMode = eKachaMode.None;
		mKind = iObj.GetComponent<MItem>().mID;
		MGameSys.DoStartCoroutine(MLobbyMap.Self.ChangeMap(eMap.Kacha));
		TMainUIManger.Self.mUI.mGreenBar.gameObject.SetActive(false);
		TMainUIManger.sLobbyState = eLobby.None;
		UnShow();
		GMsgCommon.Send_PlayerAction_Msg(StatusIcon.Kacha);
	}

	public void CardPackageEvent()
	{
		UnShow();
		MGameSys.DoStartCoroutine(BuildCardPackage());
	}

	IEnumerator BuildCardPackage()
	{
		TConnectManager.Self.Open(true, 1);
		yield return MGameSys.DoStartCoroutine(TCardPackageManager.Init());
		TConnectManager.Self.Open(false, 1);
		TCardPackageManager.Self.mUI.gameObject.SetActive(true);
		TMainUIManger.Self.mUI.RetrunBack(TCardPackageManager.Self.mUI.gameObject, "ToCardPackage");
	}
}
