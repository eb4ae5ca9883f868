using UnityEngine;

/// <summary>
/// Receives the device alert box's answer, as the native side sends it by message, and hands it
/// to MsgBox.
/// </summary>
public class MMessageBox : MonoBehaviour
{
	void OnAlertBtnClick(string iBtnName)
	{
		MsgBox.AlertBtnClick(iBtnName);
	}
}
