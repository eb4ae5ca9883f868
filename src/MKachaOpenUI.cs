using UnityEngine;

/// <summary>
/// The gacha reveal's name plate: the drawn one's name and its stars.
/// </summary>
public class MKachaOpenUI : MBaseUI
{
	public void SetName(string iName)
	{
		this.GetComponent<UILabel>("Word_Name").text = iName;
	}

	/// <summary>
	/// Shows iCount stars, at most ten.
	/// </summary>
	public void SetStarCount(int iCount)
	{
		this.GetComponent<UILabel>("Word_Star").text = new string('*', Mathf.Clamp(iCount, 0, 10));
	}
}
