using System.Collections;
using UnityEngine;

/// <summary>
/// The box that tells at which level a locked feature (mLvMode) opens.
/// </summary>
public class MLvEventBox : MonoBehaviour
{
	public static MLvEventBox Self;
	public static eLimitLvMode mLvMode;

	TextMesh mContent;

	public static IEnumerator Init()
	{
		if (Self != null)
			yield break;
		Self = new GameObject("LvEventBox").AddComponent<MLvEventBox>();
		MGameSys.Self.Anchor2D.AddChild(Self.gameObject);
		Self.LocalScale(Vector3.one);
		Self.mContent = Self.gameObject.AddComponent<TextMesh>();
		TDynamicTextManager.Self.AddFont(Self.mContent);
		Self.gameObject.SetActive(false);
		yield return true;
	}

	/// <summary>
	/// Shows the level the feature opens at; a tap closes it.
	/// </summary>
	public void ShowLvEventUI()
	{
		int aLevel = mLvMode == eLimitLvMode.PVP ? CSystem.sLimitPVPLV : CSystem.sLimitCastleLV;
		mContent.text = string.Format(TUITextManager.Self.GetUIText(mLvMode == eLimitLvMode.PVP ? 200129 : 200120), aLevel);
		gameObject.SetActive(true);
	}

	void OnClick()
	{
		gameObject.SetActive(false);
	}
}
