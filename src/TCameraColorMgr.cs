using System.Collections;

/// <summary>
/// The screen tint over the 3D camera: while it is up, the 3D camera is off.
/// </summary>
public class TCameraColorMgr
{
	public static TCameraColorMgr Self = new TCameraColorMgr();

	bool mIsColorUI;

	/// <summary>
	/// True while the tint is up.
	/// </summary>
	public bool GetCameraColorUI()
	{
		return mIsColorUI;
	}

	public void SetCameraColorUI(bool iShow)
	{
		mIsColorUI = iShow;
		MGameSys.Self.mCamera3D.enabled = !iShow;
	}

	/// <summary>
	/// Takes the tint down and turns the 3D camera back on.
	/// </summary>
	public IEnumerator IEEnabled3DCamera()
	{
		yield return true;
		SetCameraColorUI(false);
	}
}
