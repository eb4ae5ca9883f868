// The engine stand-in's frame loop, for the host (the scripts never call it): it runs frames
// (Start, Update, coroutines, Invoke timers, LateUpdate, OnGUI, then the destroys of the frame),
// and resets the scene between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class TTimer
		{
			public float mAt;
			public object mOwner;
			public string mName;
			public Action mAction;
		}

		internal static readonly List<Transform> sRoots = new List<Transform>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<Object> sDestroyQueue = new List<Object>();
		internal static readonly List<TTimer> sTimers = new List<TTimer>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		public static int FrameCount { get; private set; }

		/// <summary>Seconds of game time that one frame takes.</summary>
		public static float FrameTime = 1f / 30f;

		/// <summary>When set, each frame lasts FrameTime of real time too, as on a device.</summary>
		public static bool RealTime;

		static readonly System.Diagnostics.Stopwatch sClock = System.Diagnostics.Stopwatch.StartNew();
		static double sNextFrameAt;

		/// <summary>Called after each frame; the host uses it for work of its own.</summary>
		public static event Action AfterFrame;

		public static IEnumerable<GameObject> Roots
		{
			get { return sRoots.Select(t => t.gameObject).ToArray(); }
		}

		internal static IEnumerable<Component> AllComponents()
		{
			foreach (Transform aRoot in sRoots.ToArray())
				foreach (Component aComp in aRoot.gameObject.GetComponentsInChildren<Component>(true))
					yield return aComp;
		}

		public static void RunFrames(int iCount)
		{
			for (int i = 0; i < iCount; i++) Frame();
		}

		public static void Frame()
		{
			if (RealTime)
			{
				double aWait = sNextFrameAt - sClock.Elapsed.TotalSeconds;
				if (aWait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(aWait));
				sNextFrameAt = Math.Max(sNextFrameAt, sClock.Elapsed.TotalSeconds - FrameTime) + FrameTime;
			}
			FrameCount++;
			Time.Advance(FrameTime);
			foreach (MonoBehaviour aMono in sBehaviours.ToArray())
				if (!aMono.mStarted && Runs(aMono)) aMono.RunStart();
			foreach (MonoBehaviour aMono in sBehaviours.ToArray())
				if (Runs(aMono)) aMono.Call("Update");
			Input.EndFrame();
			foreach (Coroutine aCo in sCoroutines.ToArray())
				if (!aCo.mDone) aCo.Step();
			foreach (TTimer aTimer in sTimers.ToArray())
			{
				if (aTimer.mAt > Time.time) continue;
				sTimers.Remove(aTimer);
				MonoBehaviour aOwner = aTimer.mOwner as MonoBehaviour;
				if (aOwner is null || (aOwner != null && aOwner.gameObject.activeInHierarchy)) Guard(aTimer.mAction);
			}
			foreach (MonoBehaviour aMono in sBehaviours.ToArray())
				if (Runs(aMono)) aMono.Call("LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour aMono in sBehaviours.ToArray())
				if (Runs(aMono)) aMono.Call("OnGUI");
			GUI.EndFrame();
			foreach (Object aObj in sDestroyQueue.ToArray()) aObj.DestroyNow();
			sDestroyQueue.Clear();
			if (AfterFrame != null) AfterFrame();
		}

		static bool Runs(MonoBehaviour iMono)
		{
			return !iMono.mDestroyed && iMono.enabled && iMono.gameObject.activeInHierarchy;
		}

		/// <summary>Tells every behaviour that the application pauses or resumes.</summary>
		public static void Pause(bool iPause)
		{
			foreach (MonoBehaviour aMono in sBehaviours.ToArray())
			{
				MethodInfo aMethod = FindMethod(aMono.GetType(), "OnApplicationPause", 1);
				if (aMethod != null) Invoke(aMono, aMethod, new object[] { iPause });
			}
		}

		/// <summary>Ends the scene as quitting does: every object is destroyed with OnDestroy.</summary>
		public static void Quit()
		{
			foreach (Transform aRoot in sRoots.ToArray()) aRoot.gameObject.DestroyNow();
			Reset();
		}

		/// <summary>Forgets the whole scene, the clock and the input, for a fresh run.</summary>
		public static void Reset()
		{
			sRoots.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sDestroyQueue.Clear();
			sTimers.Clear();
			FrameCount = 0;
			Time.Reset();
			Application.Reset();
			Input.EndFrame();
			AfterFrame = null;
		}

		internal static void Guard(Action iAction)
		{
			try
			{
				iAction();
			}
			catch (Exception aEx)
			{
				Debug.LogException(aEx);
			}
		}

		internal static MethodInfo FindMethod(Type iType, string iName, int iParamCount)
		{
			string aKey = iType.FullName + ":" + iName + ":" + iParamCount;
			MethodInfo aMethod;
			if (sMethods.TryGetValue(aKey, out aMethod)) return aMethod;
			for (Type aType = iType; aType != null && aMethod == null; aType = aType.BaseType)
			{
				foreach (MethodInfo aInfo in aType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (aInfo.Name == iName && aInfo.GetParameters().Length == iParamCount && !aInfo.IsGenericMethodDefinition)
					{
						aMethod = aInfo;
						break;
					}
				}
			}
			sMethods[aKey] = aMethod;
			return aMethod;
		}

		internal static object Invoke(object iTarget, MethodInfo iMethod, object[] iArgs)
		{
			try
			{
				return iMethod.Invoke(iTarget, iArgs);
			}
			catch (TargetInvocationException aEx)
			{
				Debug.LogException(aEx.InnerException);
				return null;
			}
		}
	}
}
