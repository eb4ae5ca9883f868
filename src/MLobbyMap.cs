using System.Collections;
using UnityEngine;

/// <summary>
/// The map behind the lobby: the lobby, the castle, the gacha room or the boss map.
/// </summary>
public class MLobbyMap : MonoBehaviour
{
	public static MLobbyMap Self;
	public static eMap sNowMapState = eMap.Lobby;

	public GameObject mMapObj;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new GameObject("LobbyMap").AddComponent<MLobbyMap>();
		yield return MGameSys.DoStartCoroutine(Self.ChangeMap(eMap.Lobby));
	}

	/// <summary>
	/// Puts the map of iMap in place of the one shown.
	/// </summary>
	public IEnumerator ChangeMap(eMap iMap)
	{
		if (mMapObj != null)
			Destroy(mMapObj);
		mMapObj = GBuild.BuildPrefab("Map/" + iMap);
		this.AddChild(mMapObj);
		sNowMapState = iMap;
		yield return true;
		// The gacha map holds the gacha lobby.
		if (iMap == eMap.Kacha)
			yield return MGameSys.DoStartCoroutine(TKachaLobbyManager.Init());
	}

	/// <summary>
	/// Back from the gacha room: its lobby goes, the lobby map comes back and the lobby's menu shows.
	/// </summary>
	public IEnumerator KachaBackProcess()
	{
		yield return MGameSys.DoStartCoroutine(TKachaLobbyManager.Free());
		yield return MGameSys.DoStartCoroutine(ChangeMap(eMap.Lobby));
		TMainUIManger.Self.mUI.ToLobby();
	}
}
