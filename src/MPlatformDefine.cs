using UnityEngine;

/// <summary>
/// The device family the game runs on, read from the engine's platform.
/// </summary>
public class MPlatformDefine : MonoBehaviour
{
	public static ePlatform mPlatform
	{
		get { return Application.platform == RuntimePlatform.Android ? ePlatform.Android : ePlatform.PC; }
	}
}
