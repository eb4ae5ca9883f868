using UnityEngine;

/// <summary>
/// Keeps the lobby's NPCs; the player's own NPC stands at mSelfPlayer.
/// </summary>
public class MNpcManager : MonoBehaviour
{
	public static MNpcManager Self;

	public Transform mSelfPlayer;

	void Awake()
	{
		Self = this;
	}

	void OnDestroy()
	{
		if (Self == this) Self = null;
	}

	public Vector3 GetSelfPlayerPos()
	{
		return mSelfPlayer == null ? Vector3.zero : mSelfPlayer.localPosition;
	}
}
