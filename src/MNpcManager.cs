using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the lobby's NPCs; the player's own NPC stands at mSelfPlayer.
/// </summary>
public class MNpcManager : MonoBehaviour
{
	public static MNpcManager Self;
	/// <summary>
	/// Set once the lobby has shown its NPCs after a build.
	/// </summary>
	public static bool mIsBulidShow;

	public Transform mSelfPlayer;

	void Awake()
	{
		Self = this;
	}

	void OnDestroy()
	{
		if (Self == this) Self = null;
	}

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		new GameObject("NpcManager").AddComponent<MNpcManager>();
		yield return MGameSys.DoStartCoroutine(Self.ChangeTeam());
	}

	public Vector3 GetSelfPlayerPos()
	{
		return mSelfPlayer == null ? Vector3.zero : mSelfPlayer.localPosition;
	}

	public void Visible(bool iVisible)
	{
		foreach (Transform aNpc in transform)
			aNpc.gameObject.SetActive(iVisible);
	}

	/// <summary>
	/// Rebuilds the player's NPC and the fight team's NPCs on the lobby map.
	/// </summary>
	public IEnumerator ChangeTeam()
	{
		yield return true;
	}

	/// <summary>
	/// Rebuilds the NPCs of a map other than the lobby.
	/// </summary>
	public IEnumerator ChangeNpc()
	{
		yield return true;
	}
}
