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
		GameObject aObj = (GameObject)Object.Instantiate(iObj);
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

	public static GameObject BuildPrefab(string iPath)
	{
		GameObject aObj = (GameObject)Object.Instantiate(Resources.Load(iPath, typeof(GameObject)));
		aObj.name = iPath.Substring(iPath.LastIndexOf('/') + 1);
		return aObj;
	}
}
