/// <summary>
/// A web page the lobby links to: its address, whether the link is on, and whether it opens
/// inside the game.
/// </summary>
public class TFileWebDataC
{
	public int ID;
	public string Url;
	public bool IsOpen;
	public bool IsInline;
}
