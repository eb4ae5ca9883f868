/// <summary>
/// A blocked player's name in the chat.
/// </summary>
public struct TLockData
{
	public string Name;

	public TLockData(string iName)
	{
		Name = iName;
	}
}
