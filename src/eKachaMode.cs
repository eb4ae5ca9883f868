/// <summary>
/// Where the gacha was entered from.
/// </summary>
public enum eKachaMode
{
	None = 0,
	CardPackage,
	SecretStore,
}
