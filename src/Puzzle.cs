using UnityEngine;

/// <summary>
/// The puzzle battle.
/// </summary>
public class Puzzle : MonoBehaviour
{
	public static Puzzle Self;

	GameObject mNewMsgIcon;

	void Awake()
	{
		Self = this;
	}

	void OnDestroy()
	{
		if (Self == this)
			Self = null;
	}

	/// <summary>
	/// Shows the battle's new message icon while the chat holds lines not yet read.
	/// </summary>
	public void CheckNewMsg()
	{
		if (mNewMsgIcon == null)
			mNewMsgIcon = new GameObject("NewMsgIcon");
		mNewMsgIcon.SetActive(MChatUI.HaveNewMsg());
	}
}
