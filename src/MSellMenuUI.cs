/*
 * Init wires two buttons and hides buttons 3 to 5 of the shared frame. ToSellMenu makes the menu
 * current and points back at SellMenuToMenu, which returns to the soldier menu.
 */
using UnityEngine;

/// <summary>
/// The sale menu, on the soldier menu's prefab: selling soldiers, or breaking down equipment.
/// </summary>
public class MSellMenuUI : MBaseUI
{
	public override void Init()
	{
		this.SetBtn("Frame/Btn_1", "SellSoldierBtnEvent", 201002);
		this.SetBtn("Frame/Btn_2", "DecomposeBtnEvent", 201003);
		// Buttons 3 to 5 have no use on this menu.
		for (int i = 3; i <= 5; i++)
			this.FindChild("Frame/Btn_" + i).gameObject.SetActive(false);
	}

	public void ToSellMenu()
	{
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("SellMenuToMenu", gameObject, TUITextManager.Self.GetUIText(201001));
	}

	void SellMenuToMenu()
	{
		UnShow();
		TSoldierMenuManager.Self.mUI.ToSoldierMenu();
	}

	void SellSoldierBtnEvent()
	{
		// In sale mode, the list's back button returns to this menu.
		MGameSys.DoStartCoroutine(MSoldierListUI.ToSoldierList(this, MSoldierListUI.eListMode.Sell));
	}

	void DecomposeBtnEvent()
	{
		MGameSys.DoStartCoroutine(MToolListUI.ToToolList(this, MToolListUI.eListMode.Decompose));
	}
}
