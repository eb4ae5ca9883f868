using UnityEngine;

/// <summary>
/// Makes objects: a copy of an existing one, or a prefab from Resources.
/// </summary>
public static class GBuild
{
	/// <summary>
	/// A copy of iObj with the same name, under the same parent.
	/// </summary>
	public static GameObject BuildGameObject(GameObject iObj)
	{
		GameObject aObj = Object.Instantiate(iObj);
		aObj.name = iObj.name;
		if (iObj.transform.parent != null)
		{
			aObj.transform.parent = iObj.transform.parent;
			aObj.transform.localPosition = iObj.transform.localPosition;
			aObj.transform.localRotation = iObj.transform.localRotation;
			aObj.transform.localScale = iObj.transform.localScale;
		}
		return aObj;
	}

	/// <summary>
	/// A list entry: a shown copy of the template iObj named iName, in row iRow (100 apart),
	/// showing iText on its Word and calling iFunName on iTarget when clicked; its MItem is
	/// returned for the caller's data.
	/// </summary>
	public static MItem BuildEntry(GameObject iObj, string iName, int iRow, string iText, GameObject iTarget, string iFunName)
	{
		GameObject aObj = BuildGameObject(iObj);
		aObj.name = iName;
		aObj.SetActive(true);
		aObj.LocalPostion(new Vector3(0, -100 * iRow, 0));
		TextMesh aWord = aObj.GetComponent<TextMesh>("Word");
		TDynamicTextManager.Self.AddFont(aWord);
		aWord.text = iText;
		UIButtonMessage aBtn = aObj.AddComponent<UIButtonMessage>();
		aBtn.target = iTarget;
		aBtn.functionName = iFunName;
		return aObj.AddComponent<MItem>();
	}

	public static GameObject BuildPrefab(string iPath)
	{
		GameObject aObj = (GameObject)Object.Instantiate(Resources.Load(iPath, typeof(GameObject)));
		aObj.name = iPath.Substring(iPath.LastIndexOf('/') + 1);
		return aObj;
	}
}
