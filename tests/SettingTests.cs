/*
 * Checks the settings and battle settings screens opened from the Other menu: a choice applies at
 * once, holds after Restart, and freeing managers whose screens were never opened leaves Self
 * null. OpenFromOther waits for the menu button, taps it, then waits until the named screen is the
 * current UI.
 */
using UnityEngine;
using Xunit;

/// <summary>The settings and the battle settings: changed on their screens, saved, applied.</summary>
public class SettingTests : GameTest
{
	void OpenFromOther(string iButton, string iScreen)
	{
		Host.Click("MainUi_Up/UpFrame/Other/OtherBtn");
		RunUntil(() => Host.Find("CollectionMenu/Frame/" + iButton) != null);
		Host.Click("CollectionMenu/Frame/" + iButton);
		RunUntil(() => TMainUIManger.Self.mUI.mNowUI != null && TMainUIManger.Self.mUI.mNowUI.name == iScreen);
	}

	[Fact]
	public void TurningMusicOffMutesItAndLowQualityHoldsAfterARestart()
	{
		StartToLobby();
		Assert.True(MMusic.Self.BackSource.isPlaying);
		OpenFromOther("SettingBtn", "Setting");
		// The defaults are read before any change, so the checks after the restart show a saved
		// change rather than a default.
		Assert.Equal("On", Text("Setting/Frame/BGM/OnBtn/Word"));
		Assert.Equal("Low", Text("Setting/Frame/Skill/OffBtn/Word"));
		Host.Click("Setting/Frame/BGM/OffBtn");
		// This choice is what later reads back as quality level 0.
		Host.Click("Setting/Frame/Skill/OffBtn");
		Host.Click("Setting/Frame/BackBtn");
		Assert.False(MMusic.Self.mPlayMusic);
		Assert.False(MMusic.Self.BackSource.isPlaying);
		// The checks after Restart see only what the settings screen saved.
		Restart();
		Assert.False(MMusic.Self.mPlayMusic);
		Assert.False(MMusic.Self.BackSource.isPlaying);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void TheSettingsFreedBeforeTheirScreensWereOpenedAreReleased()
	{
		StartToLobby();
		MGameSys.DoStartCoroutine(TSettingManager.Free());
		MGameSys.DoStartCoroutine(TWarSettingManager.Free());
		Assert.Null(TSettingManager.Self);
		Assert.Null(TWarSettingManager.Self);
	}

	[Fact]
	public void ABattleSettingChangedOnItsScreenIsReadBackAfterARestart()
	{
		StartToLobby();
		Assert.True(TWarSettingManager.Self.ThreeEliminatePlay());
		OpenFromOther("WarSettingBtn", "WarSetting");
		Host.Click("WarSetting/Frame/ThreeEliminate/OffBtn");
		// Confirm applies the change at once, so IsEleChange is already false before the restart.
		Host.Click("WarSetting/Frame/ComfirmBtn");
		Assert.False(PuzzleConst.IsEleChange);
		Restart();
		Assert.False(TWarSettingManager.Self.ThreeEliminatePlay());
		Assert.False(PuzzleConst.IsEleChange);
	}
}
