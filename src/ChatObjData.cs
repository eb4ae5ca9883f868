using UnityEngine;

/// <summary>
/// One chat bubble on screen and the line it shows.
/// </summary>
public struct ChatObjData
{
	public GameObject ChatObj;
	public TextMesh Speaker;
	public TextMesh ChatStr;
	public UISlicedSprite Background;
	public UIEventListener PrivateChatEvent;
	public UIEventListener PrivateChatEventSys;
	public UIEventListener HandleFriendEvent;
	public eChatChannel Kind;
	public uint ManID;
	public int HeadPicID;
	public int ItemID;
	public byte Mark;
	public string PlayerName;
	public string Winner;
	public bool bNull;
}
