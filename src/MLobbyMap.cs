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
	}

	/// <summary>
	/// Back from the gacha room to the lobby.
	/// </summary>
	public void KachaBackProcess()
	{
		MGameSys.DoStartCoroutine(ChangeMap(eMap.Lobby));
	}
}
