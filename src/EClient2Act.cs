/// <summary>
/// The server module a message goes to: the first byte of each message's id.
/// </summary>
public enum EClient2Act
{
	Login = 1,
	Common,
	War,
	Friend,
	Store,
	PVP,
	Chat,
	GiftBouns,
	Soldier,
}
