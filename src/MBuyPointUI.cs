/// <summary>
/// The MyCard point list.
/// </summary>
public class MBuyPointUI : MStoreSubUI
{
}
