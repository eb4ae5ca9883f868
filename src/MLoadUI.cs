using UnityEngine;

/// <summary>
/// The loading screen: its progress text, the download count, and the spinner that the
/// connection overlay lends it.
/// </summary>
public class MLoadUI : MonoBehaviour
{
	public static MLoadUI Self;

	public UILabel mPercentText;

	GameObject mFlower;
	int mLoadCount;
	int mLoadFinCount;

	public static void Init()
	{
		if (Self != null)
			return;
		GameObject aObj = GBuild.BuildPrefab("LoadUI");
		Self = aObj.AddComponent<MLoadUI>();
		MGameSys.Self.Anchor2D.AddChild(aObj);
		aObj.LocalScale(Vector3.one);
		Self.mPercentText = aObj.GetComponent<UILabel>("Percent");
	}

	public void SetFlower(GameObject iFlower)
	{
		mFlower = iFlower;
	}

	public void Open(bool iVisible, eLoadAnimState iKind)
	{
		gameObject.SetActive(iVisible);
		if (mFlower != null)
			mFlower.SetActive(iVisible);
	}

	/// <summary>
	/// Clears the texts and counts; the loading screen stays up.
	/// </summary>
	public void Clear()
	{
		mPercentText.text = string.Empty;
		mLoadCount = 0;
		mLoadFinCount = 0;
	}

	public void AddUpdateLoad(string iName)
	{
		mLoadCount++;
		ShowCount();
	}

	public void UpdateStartOne(string iName)
	{
		mPercentText.text = iName;
	}

	public void UpdateLoadFin(string iName)
	{
		mLoadFinCount++;
		ShowCount();
	}

	public void UpdateFail(string iErrText)
	{
		mPercentText.text = iErrText;
	}

	void ShowCount()
	{
		mPercentText.text = mLoadFinCount + "/" + mLoadCount;
	}
}
