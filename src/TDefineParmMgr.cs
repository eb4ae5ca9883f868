using System.Collections;

/// <summary>
/// The build's define parameters; here they ship in CSystem and DefineCenter, so there is
/// nothing to fetch.
/// </summary>
public class TDefineParmMgr
{
	public static IEnumerator Init()
	{
		yield break;
	}
}
