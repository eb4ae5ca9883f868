/// <summary>
/// The folders that resources are looked up in, in order.
/// </summary>
public static class GResources
{
	public static string[] mLoadPathAy;
}
