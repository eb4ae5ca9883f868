using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene and a clock at zero, and fails when a script
/// logged an error.
/// </summary>
public abstract class Scene : IDisposable
{
	protected Scene()
	{
		Engine.Reset();
		Debug.Lines.Clear();
	}

	public virtual void Dispose()
	{
		string[] aErrors = Debug.Errors.ToArray();
		Engine.Reset();
		Assert.True(aErrors.Length == 0, string.Join("\n", aErrors));
	}

	/// <summary>Runs frames until the time has passed.</summary>
	protected static void RunFor(float iSeconds)
	{
		float aEnd = Time.time + iSeconds;
		while (Time.time < aEnd - 1e-4f) Engine.Frame();
	}
}
