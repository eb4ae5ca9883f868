using System.Collections;
using UnityEngine;

/// <summary>
/// Reattaches the shared atlases to a screen built from a bundle, and lets them go with it.
/// </summary>
public static class GAltasManger
{
	public static MonoBehaviour sMono;

	public static IEnumerator PlugBackAlta(GameObject iObj)
	{
		yield return true;
	}

	public static void FreeAltasBundle(GameObject iObj)
	{
	}
}
