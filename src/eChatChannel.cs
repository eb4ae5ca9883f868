/// <summary>
/// A chat channel, and who a chat line is from.
/// </summary>
public enum eChatChannel
{
	World = 0,
	System,
	Private,
	Group,
	OtherPeople,
}
