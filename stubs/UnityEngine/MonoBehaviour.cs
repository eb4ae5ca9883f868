// Stand-in for the Unity engine's MonoBehaviour: Awake when its object is first active, OnEnable
// and OnDisable, Start before its first frame, Update/LateUpdate/OnGUI each frame while active,
// OnDestroy, coroutines, Invoke, and the message calls by name that SendMessage makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a script's lifecycle methods by name through Engine: on first becoming active in the
	/// hierarchy it joins Engine.sBehaviours and calls Awake, then OnEnable or OnDisable whenever
	/// active-and-enabled flips, and DestroyNow calls any due OnDisable and OnDestroy before
	/// leaving the list. Each coroutine sits in both mCoroutines and Engine.sCoroutines, and Invoke
	/// queues an Engine.sTimers entry tagged with owner and name for CancelInvoke.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mOnEnabled;
		internal List<Coroutine> mCoroutines = new List<Coroutine>();

		internal override void ResetCopy()
		{
			mAwoken = mStarted = mOnEnabled = false;
			mCoroutines = new List<Coroutine>();
		}

		internal override void ActivationChanged()
		{
			if (mDestroyed || gameObject == null) return;
			bool aActive = gameObject.activeInHierarchy;
			if (aActive && !mAwoken)
			{
				mAwoken = true;
				Engine.sBehaviours.Add(this);
				Call("Awake");
				if (mDestroyed || !gameObject.activeInHierarchy) return;
			}
			bool aRun = aActive && enabled;
			if (aRun && !mOnEnabled)
			{
				mOnEnabled = true;
				Call("OnEnable");
			}
			else if (!aRun && mOnEnabled)
			{
				mOnEnabled = false;
				Call("OnDisable");
			}
			if (!aActive) StopAllCoroutines();
		}

		internal void RunStart()
		{
			mStarted = true;
			MethodInfo aMethod = Engine.FindMethod(GetType(), "Start", 0);
			if (aMethod == null) return;
			object aResult = Engine.Invoke(this, aMethod, null);
			if (aResult is IEnumerator) StartCoroutine((IEnumerator)aResult);
		}

		internal object Call(string iMethod)
		{
			MethodInfo aMethod = Engine.FindMethod(GetType(), iMethod, 0);
			if (aMethod == null) return null;
			return Engine.Invoke(this, aMethod, null);
		}

		/// <summary>Calls a method by name with no argument or with iValue; true when one exists.</summary>
		internal bool CallMessage(string iMethod, object iValue)
		{
			MethodInfo aMethod = Engine.FindMethod(GetType(), iMethod, 1);
			object[] aArgs = null;
			if (aMethod != null)
			{
				Type aParam = aMethod.GetParameters()[0].ParameterType;
				if (iValue == null ? aParam.IsValueType : !aParam.IsInstanceOfType(iValue)) aMethod = null;
				else aArgs = new object[] { iValue };
			}
			if (aMethod == null) aMethod = Engine.FindMethod(GetType(), iMethod, 0);
			if (aMethod == null) return false;
			object aResult = Engine.Invoke(this, aMethod, aArgs);
			if (aResult is IEnumerator) StartCoroutine((IEnumerator)aResult);
			return true;
		}

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			if (mOnEnabled) { mOnEnabled = false; Call("OnDisable"); }
			if (mAwoken) Call("OnDestroy");
			StopAllCoroutines();
			Engine.sBehaviours.Remove(this);
			base.DestroyNow();
		}

		public Coroutine StartCoroutine(IEnumerator iRoutine)
		{
			if (iRoutine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine aCo = new Coroutine(this, iRoutine);
			mCoroutines.Add(aCo);
			Engine.sCoroutines.Add(aCo);
			aCo.Step();
			return aCo;
		}

		public Coroutine StartCoroutine(string iMethod)
		{
			return StartCoroutine(Call(iMethod) as IEnumerator);
		}

		public void StopCoroutine(string iMethod)
		{
			foreach (Coroutine aCo in mCoroutines.ToArray())
				if (aCo.mMethodName == iMethod) aCo.Stop();
		}

		public void StopCoroutine(IEnumerator iRoutine)
		{
			foreach (Coroutine aCo in mCoroutines.ToArray())
				if (aCo.mRoot == iRoutine) aCo.Stop();
		}

		public void StopCoroutine(Coroutine iCoroutine)
		{
			if (iCoroutine != null) iCoroutine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine aCo in mCoroutines.ToArray()) aCo.Stop();
		}

		public void Invoke(string iMethod, float iDelay)
		{
			Engine.sTimers.Add(new Engine.TTimer { mAt = Time.time + iDelay, mOwner = this, mName = iMethod, mAction = () => Call(iMethod) });
		}

		public void CancelInvoke()
		{
			Engine.sTimers.RemoveAll(t => t.mOwner == (object)this);
		}

		public void CancelInvoke(string iMethod)
		{
			Engine.sTimers.RemoveAll(t => t.mOwner == (object)this && t.mName == iMethod);
		}

		public static void print(object iMessage) { Debug.Log(iMessage); }
	}
}
