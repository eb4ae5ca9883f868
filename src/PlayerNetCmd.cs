/// <summary>
/// Player data requests that the store's payment path makes.
/// </summary>
public static class PlayerNetCmd
{
	public enum eGetMoney
	{
		eGM_Get_Diamond_Gift = 1,
		eGM_Get_Diamond_Gift_HP_SP,
	}

	public const ushort GET_MONEY = 6;
}
