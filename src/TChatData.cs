/// <summary>
/// One chat line: its channel, who said it to whom, and the sender's picture, item link and mark.
/// </summary>
public class TChatData
{
	public eChatChannel Channel;
	public string Speaker = string.Empty;
	public string ChatStr = string.Empty;
	public string Target = string.Empty;
	public uint ManID;
	public int HeadPicID;
	public int ItemID;
	public byte Mark;
	public bool bLook;

	public TChatData()
	{
	}

	public TChatData(eChatChannel iChannel, string iSpeaker, string iChatStr, string iTarget, uint iManID, int iHeadPicID, int iItemID, byte iMark)
	{
		Channel = iChannel;
		Speaker = iSpeaker;
		ChatStr = iChatStr;
		Target = iTarget;
		ManID = iManID;
		HeadPicID = iHeadPicID;
		ItemID = iItemID;
		Mark = iMark;
	}
}
