using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby's Other screen: it leads to the settings, the battle settings, the account reset
/// and the download settings.
/// </summary>
public class MCollectionMenuUI : MBaseUI
{
	GameObject mDataDownload;

	public override void Init()
	{
		this.SetBtn("Frame/SettingBtn", "CollectionMenuToSetting", 10247);
		this.SetBtn("Frame/WarSettingBtn", "CollectionMenuToWarSetting", 200430);
		this.SetBtn("Frame/ResetBtn", "CollectionMenuToReset", 201026);
		mDataDownload = this.FindChild("DataDownload").gameObject;
		mDataDownload.SetActive(false);
	}


	/// <summary>
	/// Shows the Other screen with the back button to the lobby.
	/// </summary>
	public void ToCollectionMenu()
	{
		mDataDownload.SetActive(false);
		TMainUIManger.Self.mUI.mNowUI = this;
		Show();
		TMainUIManger.Self.BackBtn("ToLobby", TMainUIManger.Self.mUI.gameObject, string.Empty);
	}

	public void CollectionMenuToSetting()
	{
		MGameSys.DoStartCoroutine(OpenSetting());
	}

	IEnumerator OpenSetting()
	{
		yield return MGameSys.DoStartCoroutine(TSettingManager.InitUI());
		UnShow();
		TSettingManager.Self.mUI.ToSetting();
	}

	public void CollectionMenuToWarSetting()
	{
		MGameSys.DoStartCoroutine(OpenWarSetting());
	}

	IEnumerator OpenWarSetting()
	{
		yield return MGameSys.DoStartCoroutine(TWarSettingManager.InitUI());
		UnShow();
		TWarSettingManager.Self.mUI.ToWarSetting();
	}

	public void CollectionMenuToReset()
	{
		TResetManager.Self.mUI.ToReset();
	}

	/// <summary>
	/// Shows the Other screen opened on its download settings part.
	/// </summary>
	public void CollectionMenuToDataDownload()
	{
		ToCollectionMenu();
		mDataDownload.SetActive(true);
	}
}
