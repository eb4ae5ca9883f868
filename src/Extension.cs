using System.Text;
using UnityEngine;

/// <summary>
/// Shorthands on objects and components (child lookup by path, parenting, local placement, prefab
/// building from a bundle) and on strings (numbers, reversing, line breaks, text colour).
/// </summary>
public static class Extension
{
	public static Transform FindChild(this GameObject iObj, string iPath)
	{
		return iObj.transform.Find(iPath);
	}

	public static Transform FindChild(this Component iComp, string iPath)
	{
		return iComp.transform.Find(iPath);
	}

	public static T GetComponent<T>(this GameObject iObj, string iPath) where T : Component
	{
		Transform aChild = iObj.transform.Find(iPath);
		return aChild == null ? null : aChild.GetComponent<T>();
	}

	public static T GetComponent<T>(this Component iComp, string iPath) where T : Component
	{
		return GetComponent<T>(iComp.gameObject, iPath);
	}

	public static T AddComponent<T>(this Component iComp) where T : Component
	{
		return iComp.gameObject.AddComponent<T>();
	}

	public static T AddComponent<T>(this GameObject iObj, string iPath) where T : Component
	{
		Transform aChild = iObj.transform.Find(iPath);
		return aChild == null ? null : aChild.gameObject.AddComponent<T>();
	}

	public static T AddComponent<T>(this Component iComp, string iPath) where T : Component
	{
		return AddComponent<T>(iComp.gameObject, iPath);
	}

	/// <summary>
	/// Makes the child at iPath a button that calls iFun on iUI, with the text iText (unless 0) on
	/// its Word label.
	/// </summary>
	public static UIButtonMessage SetBtn(this MonoBehaviour iUI, string iPath, string iFun, int iText)
	{
		UIButtonMessage aBtn = iUI.AddComponent<UIButtonMessage>(iPath);
		aBtn.target = iUI.gameObject;
		aBtn.functionName = iFun;
		aBtn.trigger = UIButtonMessage.Trigger.OnClick;
		if (iText != 0)
			aBtn.GetComponent<UILabel>("Word").text = TUITextManager.Self.GetUIText(iText);
		return aBtn;
	}

	public static void AddChild(this GameObject iParent, GameObject iChild)
	{
		iChild.transform.parent = iParent.transform;
	}

	public static void AddChild(this Component iParent, GameObject iChild)
	{
		iChild.transform.parent = iParent.transform;
	}

	public static void RemoveParent(this Component iComp)
	{
		iComp.transform.parent = null;
	}

	public static void RemoveParent(this GameObject iObj)
	{
		iObj.transform.parent = null;
	}

	public static void LocalPostion(this GameObject iObj, Vector3 iPos)
	{
		iObj.transform.localPosition = iPos;
	}

	public static void LocalPostion(this Component iComp, Vector3 iPos)
	{
		iComp.transform.localPosition = iPos;
	}

	public static void LocalScale(this GameObject iObj, Vector3 iScale)
	{
		iObj.transform.localScale = iScale;
	}

	public static void LocalScale(this Component iComp, Vector3 iScale)
	{
		iComp.transform.localScale = iScale;
	}

	public static void SetActiveRecursively(this Component iComp, bool iActive)
	{
		iComp.gameObject.SetActiveRecursively(iActive);
	}

	/// <summary>
	/// A copy of the bundle's prefab named iPrefabName, renamed iName; null when the bundle lacks it.
	/// </summary>
	public static GameObject Build(this Object[] iBundle, string iPrefabName, string iName)
	{
		foreach (Object aAsset in iBundle)
		{
			GameObject aPrefab = aAsset as GameObject;
			if (aPrefab != null && aPrefab.name == iPrefabName)
			{
				GameObject aObj = Object.Instantiate(aPrefab);
				aObj.name = iName;
				return aObj;
			}
		}
		Debug.LogError("Bundle holds no " + iPrefabName);
		return null;
	}

	/// <summary>
	/// The bundle's asset named iName of the type, or null.
	/// </summary>
	public static Object Load(this Object[] iBundle, string iName, System.Type iType)
	{
		foreach (Object aAsset in iBundle)
			if (aAsset != null && aAsset.name == iName && iType.IsInstanceOfType(aAsset))
				return aAsset;
		return null;
	}

	public static int ToInt(this string iText)
	{
		int aValue;
		int.TryParse(iText, out aValue);
		return aValue;
	}

	public static byte ToByte(this string iText)
	{
		byte aValue;
		byte.TryParse(iText, out aValue);
		return aValue;
	}

	public static string Reverse(this string iText)
	{
		char[] aAy = iText.ToCharArray();
		System.Array.Reverse(aAy);
		return new string(aAy);
	}

	/// <summary>
	/// Breaks the text into lines of at most iLength characters.
	/// </summary>
	public static string ToNewline(this string iText, int iLength)
	{
		StringBuilder aBuilder = new StringBuilder();
		int aCount = 0;
		foreach (char aChar in iText)
		{
			if (aChar == '\n')
			{
				aCount = 0;
			}
			else
			{
				if (aCount == iLength)
				{
					aBuilder.Append('\n');
					aCount = 0;
				}
				aCount++;
			}
			aBuilder.Append(aChar);
		}
		return aBuilder.ToString();
	}

	/// <summary>
	/// Rich text in the given colour, e.g. "#000000".
	/// </summary>
	public static string ToHtmlColor(this string iText, string iColor)
	{
		return "<color=" + iColor + ">" + iText + "</color>";
	}

	public static byte[] ToByteArray(this string iText)
	{
		return Encoding.UTF8.GetBytes(iText);
	}

	/// <summary>The MD5 of the text's UTF-8 bytes, as hex.</summary>
	public static string ToMD5(this string iText)
	{
		return System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(iText)));
	}
}
