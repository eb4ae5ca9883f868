// Stand-in for the Unity engine's coroutines and yield instructions, with Unity's meaning of
// `yield return`: null or any plain value waits a frame, WaitForSeconds waits that long on the
// game clock, a Coroutine or a nested IEnumerator waits until it ends, and WWW and
// AsyncOperation wait until they are done.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float iSeconds) { mSeconds = iSeconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone { get { return true; } }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoot;
		internal readonly string mMethodName;
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		object mWait;
		int mWaitFrame;
		float mWaitUntil;
		internal bool mDone;

		internal Coroutine(MonoBehaviour iOwner, IEnumerator iRoutine)
		{
			mOwner = iOwner;
			mRoot = iRoutine;
			mStack.Push(iRoutine);
			string aName = iRoutine.GetType().Name;
			int aStart = aName.IndexOf('<'), aEnd = aName.IndexOf('>');
			mMethodName = aStart >= 0 && aEnd > aStart ? aName.Substring(aStart + 1, aEnd - aStart - 1) : aName;
		}

		internal void Stop()
		{
			mDone = true;
			mOwner.mCoroutines.Remove(this);
			Engine.sCoroutines.Remove(this);
		}

		bool Waiting()
		{
			if (mWait == null) return Engine.FrameCount <= mWaitFrame;
			if (mWait is WaitForSeconds) return Time.time < mWaitUntil;
			if (mWait is Coroutine) return !((Coroutine)mWait).mDone;
			if (mWait is WWW) return !((WWW)mWait).isDone;
			if (mWait is AsyncOperation) return !((AsyncOperation)mWait).isDone;
			return Engine.FrameCount <= mWaitFrame;
		}

		/// <summary>Runs the routine on until it yields something that is not ready yet.</summary>
		internal void Step()
		{
			while (!mDone)
			{
				if (mStack.Count == 0) { Stop(); return; }
				if (Waiting()) return;
				IEnumerator aTop = mStack.Peek();
				bool aMore;
				try
				{
					aMore = aTop.MoveNext();
				}
				catch (System.Exception aEx)
				{
					Debug.LogException(aEx);
					Stop();
					return;
				}
				if (mDone) return;
				if (!aMore)
				{
					mStack.Pop();
					mWait = null;
					mWaitFrame = -1;
					continue;
				}
				object aValue = aTop.Current;
				mWait = null;
				mWaitFrame = Engine.FrameCount;
				if (aValue is IEnumerator)
				{
					mStack.Push((IEnumerator)aValue);
					mWaitFrame = -1;
				}
				else if (aValue is WaitForSeconds)
				{
					mWait = aValue;
					mWaitUntil = Time.time + ((WaitForSeconds)aValue).mSeconds;
				}
				else if (aValue is Coroutine || aValue is WWW || aValue is AsyncOperation)
				{
					mWait = aValue;
				}
			}
		}
	}
}
