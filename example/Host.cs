// The host's part of the game, as the engine's first scene holds it: the cameras and UI roots
// that MGameSys looks up, MGameSys and MPlay168Connector beside it, the Android side's stand-in,
// and plain commands that run frames, click, type and print the screen as text (the stand-in for
// rendering).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
	public static readonly string[] UIRoots = { "UIRoot", "Chat Root" };

	/// <summary>
	/// Builds the first scene and starts the game in it.
	/// </summary>
	public static MGameSys Start()
	{
		// The host stands in for the Android device that the game is built for.
		Application.platform = RuntimePlatform.Android;
		GameObject aCamera = new GameObject("Camera");
		aCamera.AddComponent<Camera>();
		aCamera.tag = "MainCamera";
		foreach (string aRootName in UIRoots)
		{
			GameObject aRoot = new GameObject(aRootName);
			GameObject aUICamera = new GameObject("Camera");
			aUICamera.transform.parent = aRoot.transform;
			aUICamera.AddComponent<Camera>();
			aUICamera.AddComponent<UICamera>();
			GameObject aAnchor = new GameObject("Anchor");
			aAnchor.transform.parent = aUICamera.transform;
			aRoot.transform.localScale = Vector3.one * (2f / UISizeAdj.cManualHeight);
		}
		Play168Activity.Register();
		MGameSys aSys = new GameObject("GameSys").AddComponent<MGameSys>();
		aSys.gameObject.AddComponent<MPlay168Connector>();
		return aSys;
	}

	/// <summary>
	/// The active object at a path from a root, or else the first whose path ends with it; "#N"
	/// after the path picks the Nth (from 0) of the objects that share it.
	/// </summary>
	public static GameObject Find(string iPath)
	{
		int aIndex = 0;
		int aMark = iPath.LastIndexOf('#');
		if (aMark > 0 && int.TryParse(iPath.Substring(aMark + 1), out aIndex))
			iPath = iPath.Substring(0, aMark);
		else if (GameObject.Find(iPath) != null)
			return GameObject.Find(iPath);
		foreach (GameObject aRoot in Engine.Roots)
			foreach (Transform aTrans in aRoot.GetComponentsInChildren<Transform>())
				if ((PathOf(aTrans) == iPath || PathOf(aTrans).EndsWith("/" + iPath)) && aIndex-- == 0)
					return aTrans.gameObject;
		return null;
	}

	public static string PathOf(Transform iTrans)
	{
		return iTrans.parent == null ? iTrans.name : PathOf(iTrans.parent) + "/" + iTrans.name;
	}

	public static bool Click(string iPath)
	{
		GameObject aObj = Find(iPath);
		if (aObj == null)
			return false;
		UICamera.Click(aObj);
		return true;
	}

	/// <summary>
	/// Types into the input field at the path (or below it), as the keyboard does.
	/// </summary>
	public static bool Type(string iPath, string iText)
	{
		GameObject aObj = Find(iPath);
		UIInput aInput = aObj == null ? null : aObj.GetComponentsInChildren<UIInput>().FirstOrDefault();
		if (aInput == null)
			return false;
		aInput.text = string.Empty;
		aInput.Type(iText);
		return true;
	}

	/// <summary>
	/// Drags on the battle's board along the cells "R,C R,C ...", as a finger does.
	/// </summary>
	public static bool Drag(string iPath)
	{
		int[] aPath;
		try { aPath = iPath.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(); }
		catch (FormatException) { return false; }
		return Puzzle.Self != null && Puzzle.Self.Drag(aPath);
	}

	/// <summary>
	/// The screen as text: each active object under the UI roots that is a screen, shows a text
	/// or takes a click ("*"), indented under its parents; then the battle board's rows and the
	/// debug GUI's controls.
	/// </summary>
	public static string Show(string iPath = null)
	{
		StringBuilder aText = new StringBuilder();
		if (iPath != null)
		{
			GameObject aObj = Find(iPath);
			if (aObj != null)
				Print(aObj.transform, 0, aText);
			return aText.ToString();
		}
		foreach (string aRootName in UIRoots)
		{
			GameObject aRoot = GameObject.Find(aRootName);
			if (aRoot != null)
				Print(aRoot.transform, 0, aText);
		}
		for (int r = 0; Puzzle.Self != null && Puzzle.Self.mBoard != null && r < Puzzle.cRows; r++)
			aText.AppendLine("Board " + r + ": " + string.Join(" ", Enumerable.Range(0, Puzzle.cCols).Select(c => Puzzle.Self.mBoard[r, c])));
		if (GUI.LastDrawn.Length > 0)
			aText.AppendLine("GUI: " + string.Join(" ", GUI.LastDrawn));
		foreach (EtceteraAndroid.TNotification aNote in EtceteraAndroid.Scheduled.Values)
			aText.AppendLine("Notification " + aNote.ID + ": in " + aNote.SecondsFromNow + " s: " + aNote.Title + " - " + aNote.Subtitle);
		return aText.ToString();
	}

	static bool Print(Transform iTrans, int iDepth, StringBuilder oText)
	{
		if (!iTrans.gameObject.activeInHierarchy)
			return false;
		StringBuilder aChildren = new StringBuilder();
		bool aAny = false;
		foreach (Transform aChild in iTrans)
			aAny |= Print(aChild, iDepth + 1, aChildren);
		string aShown = TextOf(iTrans.gameObject);
		bool aClick = iTrans.gameObject.GetComponents<UIButtonMessage>().Length > 0 || iTrans.gameObject.GetComponents<UIEventListener>().Length > 0;
		bool aScreen = iTrans.gameObject.GetComponents<MBaseUI>().Length > 0;
		if (!aAny && aShown == null && !aClick && !aScreen && iDepth > 0)
			return false;
		oText.Append(new string(' ', iDepth * 2)).Append(iTrans.name);
		if (aClick)
			oText.Append(" *");
		if (aShown != null)
			oText.Append(" \"").Append(aShown.Replace("\n", "\\n")).Append('"');
		oText.AppendLine();
		oText.Append(aChildren);
		return true;
	}

	static string TextOf(GameObject iObj)
	{
		string aText = null;
		foreach (UILabel aLabel in iObj.GetComponents<UILabel>())
			if (aLabel.enabled && aLabel.text.Length > 0 && aLabel.alpha > 0)
				aText = aLabel.text;
		foreach (TextMesh aMesh in iObj.GetComponents<TextMesh>())
			if (aMesh.text.Length > 0)
				aText = aMesh.text;
		aText = aText == null ? null : Regex.Replace(aText, "<[^>]*>", string.Empty);
		return string.IsNullOrEmpty(aText) ? null : aText;
	}

	/// <summary>
	/// Runs the commands read: "frames N", "click PATH", "type PATH TEXT", "drag R,C R,C ...",
	/// "show [PATH]", and the device's "pause", "resume" and "back" (the back key). When the input
	/// ends or the game quits, the scene ends as quitting ends it.
	/// </summary>
	public static void Run(TextReader iInput, TextWriter iOutput)
	{
		string aLine;
		while (!Application.QuitRequested && (aLine = iInput.ReadLine()) != null)
		{
			string[] aPart = aLine.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (aPart.Length == 0)
				continue;
			switch (aPart[0])
			{
				case "frames":
					Engine.RunFrames(aPart.Length > 1 ? int.Parse(aPart[1]) : 1);
					break;
				case "click":
					if (aPart.Length < 2 || !Click(aLine.Trim().Substring(6)))
						iOutput.WriteLine("no object " + (aPart.Length > 1 ? aPart[1] : string.Empty));
					break;
				case "type":
					if (aPart.Length < 3 || !Type(aPart[1], aPart[2]))
						iOutput.WriteLine("no input field " + (aPart.Length > 1 ? aPart[1] : string.Empty));
					break;
				case "drag":
					if (!Drag(aLine.Trim().Substring(4)))
						iOutput.WriteLine("no drag now along " + aLine.Trim().Substring(4).Trim());
					break;
				case "show":
					iOutput.Write(Show(aPart.Length > 1 ? aLine.Trim().Substring(5) : null));
					break;
				case "pause":
				case "resume":
					Engine.Pause(aPart[0] == "pause");
					break;
				case "back":
					Input.PressKey(KeyCode.Escape);
					Engine.Frame();
					break;
				default:
					iOutput.WriteLine("commands: frames N, click PATH, type PATH TEXT, drag R,C R,C ..., show [PATH], pause, resume, back");
					break;
			}
			iOutput.Flush();
		}
		Engine.Quit();
	}
}
