/// <summary>
/// The diamond store.
/// </summary>
public class MJewelStoreUI : MStoreSubUI
{
}
