/*
 * Checks the small effect scripts on bare GameObjects, with no game or server started: the caption
 * fade, the drag list's row culling and scroll thumb, both shakers and the rotator. Each test sets
 * by hand the fields and components a script reads, then calls its Init, AutoSet, Begin or Play
 * and runs time forward with Engine.Frame and RunFor.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The small effect scripts, each run through the engine's frames.</summary>
public class EffectTests : Scene
{
	[Fact]
	public void ChangeTextFadesEachCaptionInAndOutInTurn()
	{
		GameObject aObj = new GameObject("Caption");
		UILabel aLabel = aObj.AddComponent<UILabel>();
		MChangeText aText = aObj.AddComponent<MChangeText>();
		aText.Init();
		aText.SetContent(new TTextContent(Color.red, "one", 1f, 0.5f), new TTextContent(Color.blue, "two", 1f, 0f));
		Assert.Equal("one", aLabel.text);

		// The RunFor steps add up, so the checks fall at 0.4, 0.8, 1.35 and 1.55 seconds after
		// SetContent.
		RunFor(0.4f);
		Assert.Equal(0f, aLabel.alpha);
		RunFor(0.4f);
		Assert.Equal(1f, aLabel.alpha);
		RunFor(0.55f);
		Assert.InRange(aLabel.alpha, 0.3f, 0.8f);
		RunFor(0.2f);
		Assert.Equal("two", aLabel.text);
		Assert.Equal(new Vector3(0, 0, 1), new Vector3(aLabel.color.r, aLabel.color.g, aLabel.color.b));
	}

	[Fact]
	public void DragUIKeepsOnlyRowsInsideItsAreaAndMovesTheThumb()
	{
		GameObject aRoot = new GameObject("UIRoot");
		aRoot.transform.localScale = new Vector3(0.003125f, 0.003125f, 0.003125f);
		GameObject aPanelObj = new GameObject("Panel");
		aRoot.AddChild(aPanelObj);
		aPanelObj.transform.localPosition = Vector3.zero;
		aPanelObj.transform.localScale = Vector3.one;
		// Rows are 130 apart from y 100 down; with a 650-high clip four rows show at first, and a
		// 130 drag moves the shown set down by one row.
		aPanelObj.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 600, 650);
		UIDraggablePanel aDrag = aPanelObj.AddComponent<UIDraggablePanel>();
		UIDragPanelContents[] aRows = new UIDragPanelContents[8];
		for (int i = 0; i < aRows.Length; i++)
		{
			GameObject aRow = new GameObject("Row" + i);
			aPanelObj.AddChild(aRow);
			aRow.transform.localPosition = new Vector3(0, 100 - 130 * i, 0);
			aRow.transform.localScale = Vector3.one;
			aRows[i] = aRow.AddComponent<UIDragPanelContents>();
		}
		GameObject aThumbObj = new GameObject("Thumb");
		aRoot.AddChild(aThumbObj);
		UISlicedSprite aThumb = aThumbObj.AddComponent<UISlicedSprite>();

		MDragUI aUI = aRoot.AddComponent<MDragUI>();
		aUI.mDragPanel = aDrag;
		aUI.mDragContentAy = aRows;
		aUI.mScrollPic = aThumb;
		aUI.AutoSet();
		Engine.Frame();
		Assert.Equal(new[] { true, true, true, true, false, false, false, false }, Active(aRows));
		float aThumbY = aThumb.transform.localPosition.y;

		aDrag.MoveRelative(new Vector3(0, 130, 0));
		Engine.Frame();
		Assert.Equal(new[] { false, true, true, true, true, false, false, false }, Active(aRows));
		// The expected step is the clip height, 650, over the 8 rows: 81.25 for the one row
		// scrolled.
		Assert.Equal(aThumbY - 650f / 8, aThumb.transform.localPosition.y, 2);

		// With no row shown, the rows fly out with no tween to carry the callback.
		foreach (UIDragPanelContents aRow in aRows)
			aRow.gameObject.SetActive(false);
		aUI.FlyOut(-700f, aRoot, "OnFlown");
		Assert.All(aRows, r => Assert.Equal(-700f, r.transform.localPosition.x));
	}

	static bool[] Active(UIDragPanelContents[] iRows)
	{
		return System.Array.ConvertAll(iRows, r => r.gameObject.activeSelf);
	}

	[Fact]
	public void ObjectShakeWaitsShakesAndReturnsExactlyThenStops()
	{
		GameObject aObj = new GameObject("Shaker");
		aObj.transform.localPosition = new Vector3(3, 4, 5);
		MObjectShake aShake = aObj.AddComponent<MObjectShake>();
		aShake.mRandomMin = aShake.mRandomMax = 0.5f;
		aShake.mShakeMin = new Vector3(1, 1, 0);
		aShake.mShakeMax = new Vector3(2, 2, 0);
		aShake.Begin();

		List<Vector3> aPath = new List<Vector3>();
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame();
			aPath.Add(aObj.transform.localPosition);
		}
		Vector3 aHome = new Vector3(3, 4, 5);
		Assert.All(aPath.GetRange(0, 14), p => Assert.True(p == aHome));
		Assert.True(aPath[20] != aHome);
		// FindIndex from frame 20 gives the first frame back home after the shake began; == on
		// Vector3 allows only a tiny difference, so the shake must come back to its start.
		int aBack = aPath.FindIndex(20, p => p == aHome);
		Assert.InRange(aBack, 27, 40);
		Assert.All(aPath.GetRange(aBack, 14), p => Assert.True(p == aHome));

		aShake.Stop();
		Vector3 aStopped = aObj.transform.localPosition;
		// After Stop the position stays wherever the shake left it, across three seconds.
		RunFor(3f);
		Assert.True(aObj.transform.localPosition == aStopped);
	}

	[Fact]
	public void ObjectShake2BobsAroundThePlayersXThenStopPutsItBack()
	{
		GameObject aNpcs = new GameObject("Npc");
		MNpcManager aManager = aNpcs.AddComponent<MNpcManager>();
		SangoAvatar aSelf = new GameObject("Self").AddComponent<SangoAvatar>();
		aSelf.transform.localPosition = new Vector3(50, 0, 0);
		// The manager's self NPC is the avatar at x 50, the x the bobbing object is held at.
		aManager.mSelfNpc = new TPlayerNpcData(1, aSelf, null);
		GameObject aObj = new GameObject("Bob");
		aObj.transform.localPosition = new Vector3(0, 10, 5);
		MObjectShake_2 aShake = aObj.AddComponent<MObjectShake_2>();

		aShake.Play(1, 2f, 0.5f, 30f);
		// One shake, one step of 30 degrees a frame.
		for (int i = 1; i <= 12; i++)
		{
			Engine.Frame();
			Assert.Equal(50f, aObj.transform.localPosition.x);
			// y is 10 plus sin(π·30·i/360)/5, so frame 6 gives 10 + sin(π/2)/5 = 10.2 and frame 12
			// gives 10 again.
			Assert.Equal(10f + Mathf.Sin(Mathf.PI * 30f * i / 360f) / 5f, aObj.transform.localPosition.y, 3);
		}

		RunFor(1f);
		Assert.True(aObj.transform.localPosition == new Vector3(50, 10, 5));
	}

	[Fact]
	public void RotatorTurnsFromFromToToOverItsDurationAndLoops()
	{
		MRotator aRot = new GameObject("Rot").AddComponent<MRotator>();
		aRot.mTo = new Vector3(0, 0, 90);
		aRot.mDuration = 1f;
		aRot.Begin();
		RunFor(0.5f);
		// Halfway through its one second, the turn is near 45 of the 90 degrees.
		Assert.InRange(aRot.transform.localEulerAngles.z, 40f, 50f);
		RunFor(0.6f);
		Assert.Equal(90f, aRot.transform.localEulerAngles.z, 2);
		// When not looping, the rotator disables itself once it reaches mTo.
		Assert.False(aRot.enabled);

		aRot.mLoop = true;
		aRot.Begin();
		RunFor(1.5f);
		// When looping, 1.5 seconds is half a cycle into the second turn, so z is near 45 again.
		Assert.InRange(aRot.transform.localEulerAngles.z, 40f, 50f);

		aRot.mLoop = false;
		aRot.mDuration = 0f;
		aRot.Begin();
		// A zero duration sets mTo on Begin with no frame run.
		Assert.Equal(90f, aRot.transform.localEulerAngles.z, 2);
	}
}
