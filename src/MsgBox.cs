/// <summary>
/// The device's own alert box: the button pressed is told to mOnAlertBtnClick.
/// </summary>
public static class MsgBox
{
	public delegate void TOnAlertBtnClick(string iBtnName);

	public static TOnAlertBtnClick mOnAlertBtnClick;

	/// <summary>
	/// The alert's button was pressed.
	/// </summary>
	public static void AlertBtnClick(string iBtnName)
	{
		if (mOnAlertBtnClick != null)
			mOnAlertBtnClick(iBtnName);
	}
}
