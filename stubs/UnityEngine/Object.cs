// Stand-in for the Unity engine's UnityEngine.Object: names, the engine's null for destroyed
// objects, Destroy, DontDestroyOnLoad and Instantiate (a deep copy of a GameObject tree).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Treats a destroyed object as null in ==, != and the bool conversion, and hashes each by a
	/// counter-assigned id. Destroy queues the object in Engine.sDestroyQueue, directly or by a
	/// timer, and DestroyImmediate runs DestroyNow at once. Instantiate copies a GameObject tree,
	/// mapping each original to its copy, then repoints the copied components' Object fields and
	/// arrays at the copies.
	/// </summary>
	public class Object
	{
		static int sNextID;
		readonly int mID = ++sNextID;
		string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object iObj)
		{
			return ReferenceEquals(iObj, null) || iObj.mDestroyed;
		}

		public static implicit operator bool(Object iObj) { return !IsNull(iObj); }

		public static bool operator ==(Object iA, Object iB)
		{
			bool aNullA = IsNull(iA), aNullB = IsNull(iB);
			if (aNullA || aNullB) return aNullA && aNullB;
			return ReferenceEquals(iA, iB);
		}

		public static bool operator !=(Object iA, Object iB) { return !(iA == iB); }

		public override bool Equals(object iOther)
		{
			if (iOther is Object) return this == (Object)iOther;
			return ReferenceEquals(iOther, null) && IsNull(this);
		}

		public override int GetHashCode() { return mID; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Marks the object gone at the end of this frame, as the engine does.</summary>
		public static void Destroy(Object iObj)
		{
			if (IsNull(iObj)) return;
			Engine.sDestroyQueue.Add(iObj);
		}

		public static void Destroy(Object iObj, float iDelay)
		{
			if (iDelay <= 0) { Destroy(iObj); return; }
			float aAt = Time.time + iDelay;
			Engine.sTimers.Add(new Engine.TTimer { mAt = aAt, mAction = () => Destroy(iObj) });
		}

		public static void DestroyImmediate(Object iObj) { DestroyImmediate(iObj, false); }

		public static void DestroyImmediate(Object iObj, bool iAllowAssets)
		{
			if (IsNull(iObj)) return;
			// iAllowAssets is ignored, so this destroys an asset as well; Unity refuses unless it
			// is true.
			iObj.DestroyNow();
		}

		internal virtual void DestroyNow() { mDestroyed = true; }

		/// <summary>
		/// Empty here; Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object iObj) { }

		public static Object Instantiate(Object iOriginal)
		{
			return Instantiate(iOriginal, null);
		}

		public static Object Instantiate(Object iOriginal, Vector3 iPosition, Quaternion iRotation)
		{
			Object aCopy = Instantiate(iOriginal, null);
			GameObject aObj = aCopy as GameObject ?? (aCopy as Component)?.gameObject;
			if (aObj != null)
			{
				aObj.transform.position = iPosition;
				aObj.transform.rotation = iRotation;
			}
			return aCopy;
		}

		public static T Instantiate<T>(T iOriginal) where T : Object
		{
			return (T)Instantiate((Object)iOriginal);
		}

		static Object Instantiate(Object iOriginal, Transform iParent)
		{
			GameObject aSource = iOriginal as GameObject ?? (iOriginal as Component)?.gameObject;
			if (aSource == null)
			{
				Object aPlain = (Object)iOriginal.MemberwiseClone();
				aPlain.mName = iOriginal.name + "(Clone)";
				return aPlain;
			}
			Dictionary<Object, Object> aMap = new Dictionary<Object, Object>();
			GameObject aCopy = CopyTree(aSource, aMap);
			aCopy.name = aSource.name + "(Clone)";
			foreach (Object aNew in aMap.Values)
			{
				Component aComp = aNew as Component;
				if (aComp != null) Remap(aComp, aMap);
			}
			aCopy.transform.SetParentRaw(null);
			aCopy.ActivationChanged();
			if (iOriginal is Component) return aMap[iOriginal];
			return aCopy;
		}

		static GameObject CopyTree(GameObject iSource, Dictionary<Object, Object> iMap)
		{
			GameObject aCopy = new GameObject(iSource.name, true);
			aCopy.mPlaceholder = iSource.mPlaceholder;
			aCopy.mActiveSelf = iSource.mActiveSelf;
			aCopy.layer = iSource.layer;
			aCopy.tag = iSource.tag;
			iMap[iSource] = aCopy;
			foreach (Component aComp in iSource.mComponents)
			{
				Component aNew;
				if (aComp is Transform)
				{
					aNew = aCopy.transform;
					aCopy.transform.CopyLocal((Transform)aComp);
				}
				else
				{
					aNew = aComp.CloneFor(aCopy);
					aCopy.mComponents.Add(aNew);
				}
				iMap[aComp] = aNew;
			}
			foreach (Transform aChild in iSource.transform.mChildren.ToArray())
			{
				GameObject aChildCopy = CopyTree(aChild.gameObject, iMap);
				aChildCopy.transform.SetParentRaw(aCopy.transform);
			}
			return aCopy;
		}

		static void Remap(Component iComp, Dictionary<Object, Object> iMap)
		{
			for (Type aType = iComp.GetType(); aType != null && aType != typeof(Component); aType = aType.BaseType)
			{
				foreach (FieldInfo aField in aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (aField.IsInitOnly) continue;
					if (typeof(Object).IsAssignableFrom(aField.FieldType))
					{
						Object aOld = aField.GetValue(iComp) as Object;
						Object aNew;
						if (!ReferenceEquals(aOld, null) && iMap.TryGetValue(aOld, out aNew)) aField.SetValue(iComp, aNew);
					}
					else if (aField.FieldType.IsArray && typeof(Object).IsAssignableFrom(aField.FieldType.GetElementType()))
					{
						Array aOld = aField.GetValue(iComp) as Array;
						if (aOld == null) continue;
						Array aNewAy = (Array)aOld.Clone();
						for (int i = 0; i < aNewAy.Length; i++)
						{
							Object aItem = aNewAy.GetValue(i) as Object;
							Object aNew;
							if (!ReferenceEquals(aItem, null) && iMap.TryGetValue(aItem, out aNew)) aNewAy.SetValue(aNew, i);
						}
						aField.SetValue(iComp, aNewAy);
					}
				}
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Component aComp in Engine.AllComponents())
				if (aComp is T && aComp.gameObject.activeInHierarchy) return (T)(Object)aComp;
			return null;
		}
	}
}
