using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the lobby's NPCs: the player's own NPC (the fight team's leader) and the rest of the
/// fight team, each an avatar walking about the lobby.
/// </summary>
public class MNpcManager : MonoBehaviour
{
	public static MNpcManager Self;
	/// <summary>
	/// Set once the lobby has shown its NPCs after a build.
	/// </summary>
	public static bool mIsBulidShow;

	public TPlayerNpcData mSelfNpc;
	public List<TPlayerNpcData> mTeamNpcList = new List<TPlayerNpcData>();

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
		return mSelfNpc.RoleAvatar == null ? Vector3.zero : mSelfNpc.RoleAvatar.transform.localPosition;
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
		foreach (Transform aNpc in transform)
			Destroy(aNpc.gameObject);
		mTeamNpcList.Clear();
		mSelfNpc = new TPlayerNpcData();
		ushort[] aTeam = GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX].DataAy;
		for (int i = 0; i < aTeam.Length; i++)
		{
			if (aTeam[i] == 0)
				continue;
			TSaveItem aItem = GManData.mPlayer.ItemAy[aTeam[i] - 1];
			SangoAvatar aAvatar = new GameObject("Npc_" + i).AddComponent<SangoAvatar>();
			this.AddChild(aAvatar.gameObject);
			aAvatar.LocalPostion(new Vector3(-200f + 100f * i, -100f, 0f));
			yield return MGameSys.DoStartCoroutine(aAvatar.SetNPCID(aItem.ID));
			TPlayerNpcData aNpc = new TPlayerNpcData((uint)aItem.ID, aAvatar, aAvatar.gameObject.AddComponent<Move>());
			if (mSelfNpc.RoleAvatar == null)
				mSelfNpc = aNpc;
			else
				mTeamNpcList.Add(aNpc);
		}
	}

	/// <summary>
	/// Rebuilds the NPCs of a map other than the lobby: the same fight team.
	/// </summary>
	public IEnumerator ChangeNpc()
	{
		yield return MGameSys.DoStartCoroutine(ChangeTeam());
	}
}
