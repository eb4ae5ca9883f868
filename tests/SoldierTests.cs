/*
 * Exercises the soldier screens reached from the main menu: list order, sorting and filtering,
 * choosing soldiers for sale, details and kind pages, a chat link, selling, breaking down
 * equipment and fusion. Click asserts that the tap found its target and then runs 30 frames so the
 * next screen has settled, and Open uses it to go from the lobby to a sub-menu. Order joins the
 * icon names of a grid in display order, so a list's order compares as one string. Sort opens the
 * sort filter through the title bar's right button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The soldier screens from the main menu's Soldier button: list, sort, details, sale, breakdown.</summary>
public class SoldierTests : GameTest
{
	/// <summary>Opens the soldier menu and clicks its button, then the sale menu's button.</summary>
	void Open(string iBtn, string iSub = null)
	{
		StartToLobby();
		Click("MainUi_Down/SoldierBtn");
		Click("Soldier/Frame/" + iBtn);
		if (iSub != null) Click("Soldier/Frame/" + iSub);
	}

	static void Click(string iPath)
	{
		// The path is the failure message, so a missing control names itself.
		Assert.True(Host.Click(iPath), iPath);
		Engine.RunFrames(30);
	}

	static void Sort(string iBtn)
	{
		// The right button is clicked through UICamera on the object the main UI holds rather than
		// by path.
		UICamera.Click(TMainUIManger.Self.mUI.mRightBtn2.gameObject);
		Click("SortFilter/" + iBtn);
	}

	static string Order(string iList)
	{
		return string.Join(",", Host.Find(iList + "/Frame/Grid").GetComponentsInChildren<MSoldierIcon>().Select(i => i.name));
	}

	[Fact]
	public void TheListShowsThePlayersSoldiersAndTheFilterSortsThem()
	{
		Open("Btn_3");
		// The default order is 6 down to 1; Btn_3 reorders it, names the title button Level and
		// closes the filter; Btn_10 leaves only 4 and 2.
		Assert.Equal("6,5,4,3,2,1", Order("SoldierList"));
		Assert.Equal("LV:10", Text("Grid/1/LV"));
		Sort("Btn_3");
		Assert.Equal("1,2,5,3,4,6", Order("SoldierList"));
		Assert.Equal("Level", Text("MainUi_Title/RightBtn/Word"));
		Assert.Null(Host.Find("SortFilter"));
		Sort("Btn_10");
		Assert.Equal("4,2", Order("SoldierList"));
	}

	[Fact]
	public void TheCardsMarkTheTeamsSoldiersAndNumberTheChosenOnes()
	{
		Open("Btn_5", "Btn_1");
		Click("Grid/6");
		Click("Grid/5");
		Click("Grid/1");
		Assert.Equal("USE", Text("Grid/1/USE"));
		// Soldier 1 is on the team: it is marked USE and dimmed to 0.4 alpha, and its click is not
		// counted, so only 6 and 5 are numbered, in the order they were picked.
		Assert.Equal(0.4f, Host.Find("Grid/1/Soldier").GetComponents<UISprite>()[0].alpha);
		Assert.Equal("1", Text("Grid/6/Num"));
		Assert.Equal("2", Text("Grid/5/Num"));
		Assert.Equal("Monster_9", Host.Find("Grid/6/Soldier/Pic").GetComponents<UISprite>()[0].spriteName);
		Assert.Equal("2 chosen", Text("SellSoldier/Word_Num"));
	}

	[Fact]
	public void ACardOpensTheSoldiersDetailsAndTheyOpenItsKind()
	{
		Open("Btn_3");
		Click("Grid/1");
		Assert.Equal("Liu Bei", Text("SoldierInfo_2/Frame/Word_Name"));
		Assert.Equal("Attack 150", Text("SoldierInfo_2/Frame/Word_ATK"));
		Click("SoldierInfo_2/Frame/InfoListBtn");
		Assert.Equal("Evolution", Text("SoldierInfoList/Frame/Word_Kind"));
		Assert.Equal("HP 1000", Text("SoldierInfoList/Frame/Word_HP"));
		Click("MainUi_Title/BackBtn");
		Assert.Null(Host.Find("SoldierInfoList"));
		Assert.Equal("LV10", Text("SoldierInfo_2/Frame/Word_LV"));
	}

	[Fact]
	public void TheChatsSoldierLinkOpensTheKindsDetails()
	{
		StartToLobby();
		Click("MainUi_System");
		// A system message whose data points at a soldier kind gives the chat an entry that links
		// to that kind.
		GMsgChat.Add_TChatData(new TChatData(eChatChannel.System, "Guan", "Guan got Zhang Fei", string.Empty, 100002, 0, 3, 0));
		Click("Down/SystemBtn");
		GameObject aLink = TChatMgr.Self.mChatUI.transform.Find("SystemFrame/0").gameObject;
		// The chat keeps the bubble hidden (its world height is out of the chat's band), so its
		// listener is called as the click would call it.
		aLink.GetComponents<UIEventListener>()[0].onClick(aLink);
		RunUntil(() => Text("SoldierInfoList/Frame/Word_Name") == "Zhang Fei");
		Assert.Equal("Attack", Text("SoldierInfoList/Frame/Word_Kind"));
	}

	[Fact]
	public void ASaleRemovesTheChosenSoldiersAndAddsTheMoneyTheServerPaid()
	{
		Open("Btn_5", "Btn_1");
		Click("Grid/6");
		Click("Grid/5");
		Click("SellSoldier/SellBtn");
		Assert.Equal("Sell 2 soldiers?", Text("SellSoldierConfirm/Word"));
		Click("SellSoldierConfirm/OkBtn");
		// Selling two soldiers takes the items from 6 to 4 and money from 10000 to 10700, on the
		// client and the server alike.
		RunUntil(() => GManData.mPlayer.ItemAy.Length == 4);
		Engine.RunFrames(5);
		Assert.Equal(10700, GManData.mPlayer.Money);
		Assert.Equal(4, mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mData.ItemAy.Length);
		Assert.Equal("4,3,2,1", Order("SoldierList"));
		Assert.Equal("10700", Text("Word_Coin_Num"));
		Assert.Equal("0 chosen", Text("SellSoldier/Word_Num"));
	}

	[Fact]
	public void CancellingTheConfirmationSellsNothingAndKeepsTheChoice()
	{
		Open("Btn_5", "Btn_1");
		Click("Grid/6");
		Click("SellSoldier/SellBtn");
		Click("SellSoldierConfirm/CancelBtn");
		// The real-time pause gives any reply time to arrive before the frames run, so the
		// unchanged count shows that no sale was made.
		System.Threading.Thread.Sleep(200);
		Engine.RunFrames(5);
		Assert.Null(Host.Find("SellSoldierConfirm"));
		Assert.Equal(6, mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mData.ItemAy.Length);
		Assert.Equal("1 chosen", Text("SellSoldier/Word_Num"));
	}

	[Fact]
	public void ABreakdownRemovesTheChosenEquipmentAndAddsTheMoney()
	{
		Open("Btn_5", "Btn_2");
		Click("ToolList/Frame/Grid/1");
		Click("ToolList/DecomposeBtn");
		Assert.Equal("Break down 1 pieces of equipment?", Text("Dismantle/Word"));
		Click("Dismantle/OkBtn");
		// Breaking down the one piece empties the equipment and raises money from 10000 to 10050.
		RunUntil(() => GManData.mPlayer.EItemAy.Length == 0);
		Engine.RunFrames(5);
		Assert.Equal(10050, GManData.mPlayer.Money);
		Assert.Equal(string.Empty, Order("ToolList"));
	}

	[Fact]
	public void AMixWithTwoSubsRemovesThemAndRaisesTheMainsLevelByItsKindsRow()
	{
		Open("Btn_3");
		// Soldier 4 is the main; 5 and 6 are picked as subs, and the Fusion sort is applied before
		// going back.
		Click("Grid/4");
		Click("SoldierInfo_2/Frame/PowerMixBtn");
		Click("PowerMix/SubBtn");
		Click("Grid/5");
		Click("Grid/6");
		UICamera.Click(TMainUIManger.Self.mUI.mRightBtn2.gameObject);
		Engine.RunFrames(30);
		Assert.Equal("Fusion", Text("SortFilter/Btn_1/Word"));
		Click("SortFilter/Btn_1");
		Click("MainUi_Title/BackBtn");
		Assert.Equal("2 chosen", Text("PowerMix/Word_Num"));
		Click("PowerMix/MixBtn");
		// Fusion uses up both subs, 6 items down to 4 on the server, and the main ends at LV7.
		RunUntil(() => Text("PowerMix/Word_LV") == "LV7");
		Assert.Equal(4, mServer.mWorld.mAccountDic[CSystem.cDeviceUniqueIdentifier].mData.ItemAy.Length);
		Assert.Equal("The fusion is done.", Text("InfoBox/SystemFrame/Main_Word"));
	}

	[Fact]
	public void AMixWithNoSubIsRefused()
	{
		Open("Btn_3");
		Click("Grid/4");
		Click("SoldierInfo_2/Frame/PowerMixBtn");
		Click("PowerMix/MixBtn");
		// ToNewline(28) wraps the message as the box does; the refused mix leaves all 6 soldiers.
		Assert.Equal("Choose the sub soldiers first.".ToNewline(28), Text("InfoBox/SystemFrame/Main_Word"));
		Assert.Equal(6, GManData.mPlayer.ItemAy.Length);
	}
}
