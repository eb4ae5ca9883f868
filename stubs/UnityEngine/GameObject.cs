// Stand-in for the Unity engine's GameObject: a node of the scene graph with its components,
// active flags, Find by path, SendMessage and the placeholder art rule (a placeholder makes an
// absent child or component when asked for it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		/// <summary>Placeholder art: finding an absent child makes it, GetComponent adds.</summary>
		internal bool mPlaceholder;
		/// <summary>A prefab held by a bundle or Resources: not in the scene, no Awake.</summary>
		internal bool mIsAsset;
		Transform mTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string iName) : this(iName, false)
		{
			ActivationChanged();
		}

		public GameObject(string iName, params Type[] iComponents) : this(iName)
		{
			foreach (Type aType in iComponents) AddComponent(aType);
		}

		internal GameObject(string iName, bool iQuiet)
		{
			name = iName;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Engine.sRoots.Add(mTransform);
		}

		/// <summary>A blank placeholder prefab, as missing art loads.</summary>
		public static GameObject Placeholder(string iName)
		{
			GameObject aObj = new GameObject(iName, true);
			aObj.mPlaceholder = true;
			aObj.mIsAsset = true;
			Engine.sRoots.Remove(aObj.mTransform);
			return aObj;
		}

		public bool IsPlaceholder { get { return mPlaceholder; } }

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || mIsAsset || !mActiveSelf) return false;
				Transform aParent = mTransform.parent;
				return aParent == null ? Engine.sRoots.Contains(mTransform) : aParent.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool iValue)
		{
			if (mActiveSelf == iValue) return;
			mActiveSelf = iValue;
			ActivationChanged();
		}

		public void SetActiveRecursively(bool iValue)
		{
			mActiveSelf = iValue;
			foreach (Transform aChild in mTransform.mChildren.ToArray())
				aChild.gameObject.SetActiveRecursively(iValue);
			ActivationChanged();
		}

		/// <summary>Brings every behaviour below this object in line with its active state.</summary>
		internal void ActivationChanged()
		{
			foreach (Component aComp in GetComponentsInChildren<Component>(true))
			{
				Behaviour aBehaviour = aComp as Behaviour;
				if (aBehaviour != null) aBehaviour.ActivationChanged();
			}
		}

		public Component AddComponent(Type iType)
		{
			foreach (RequireComponent aNeed in iType.GetCustomAttributes(typeof(RequireComponent), true))
				if (mComponents.Find(c => aNeed.mType.IsInstanceOfType(c)) == null) AddComponent(aNeed.mType);
			Component aComp = (Component)Activator.CreateInstance(iType, true);
			aComp.mGameObject = this;
			mComponents.Add(aComp);
			Behaviour aBehaviour = aComp as Behaviour;
			if (aBehaviour != null) aBehaviour.ActivationChanged();
			return aComp;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type iType)
		{
			foreach (Component aComp in mComponents)
				if (iType.IsInstanceOfType(aComp) && !aComp.mDestroyed) return aComp;
			// Placeholder art's colliders are boxes, as its widgets' are.
			if (mPlaceholder && !iType.IsAbstract && !iType.IsInterface && typeof(Component).IsAssignableFrom(iType))
				return AddComponent(iType == typeof(Collider) ? typeof(BoxCollider) : iType);
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return mComponents.OfType<T>().Where(c => !c.mDestroyed).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool iIncludeInactive) where T : Component
		{
			List<T> aList = new List<T>();
			Collect(this, iIncludeInactive, aList);
			return aList.ToArray();
		}

		static void Collect<T>(GameObject iObj, bool iIncludeInactive, List<T> iList) where T : Component
		{
			if (!iIncludeInactive && !iObj.activeInHierarchy) return;
			iList.AddRange(iObj.GetComponents<T>());
			foreach (Transform aChild in iObj.mTransform.mChildren.ToArray())
				Collect(aChild.gameObject, iIncludeInactive, iList);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool CompareTag(string iTag) { return tag == iTag; }

		/// <summary>Poses the object as the clip at the time: its animation's state of the clip is put there.</summary>
		public void SampleAnimation(AnimationClip iClip, float iTime)
		{
			Animation aAnim = GetComponents<Animation>().FirstOrDefault();
			if (aAnim != null && iClip != null) aAnim[iClip.name].time = iTime;
		}

		public void SendMessage(string iMethod) { SendMessage(iMethod, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string iMethod, object iValue) { SendMessage(iMethod, iValue, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string iMethod, SendMessageOptions iOptions) { SendMessage(iMethod, null, iOptions); }

		/// <summary>Calls the named method on each behaviour of this object, by reflection.</summary>
		public void SendMessage(string iMethod, object iValue, SendMessageOptions iOptions)
		{
			bool aFound = false;
			if (activeInHierarchy && !string.IsNullOrEmpty(iMethod))
			{
				foreach (MonoBehaviour aMono in GetComponents<MonoBehaviour>())
					aFound |= aMono.CallMessage(iMethod, iValue);
			}
			if (!aFound && iOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + iMethod + " has no receiver on " + name);
		}

		public void BroadcastMessage(string iMethod, object iValue, SendMessageOptions iOptions)
		{
			// Each object is sent DontRequireReceiver, so iOptions never brings an error here,
			// whereas Unity's RequireReceiver logs one when nothing in the hierarchy answers.
			SendMessage(iMethod, iValue, SendMessageOptions.DontRequireReceiver);
			foreach (Transform aChild in mTransform.mChildren.ToArray())
				aChild.gameObject.BroadcastMessage(iMethod, iValue, iOptions);
		}

		/// <summary>By name among active objects, or by a path from a root object.</summary>
		public static GameObject Find(string iPath)
		{
			if (string.IsNullOrEmpty(iPath)) return null;
			// Leading slashes are dropped, so "/Name" searches at any depth here, whereas in Unity
			// a leading slash keeps the search to root objects.
			string aPath = iPath.TrimStart('/');
			if (aPath.Contains("/"))
			{
				int aCut = aPath.IndexOf('/');
				string aRoot = aPath.Substring(0, aCut);
				foreach (Transform aTrans in Engine.sRoots.ToArray())
				{
					if (aTrans.name != aRoot) continue;
					Transform aFound = aTrans.FindExisting(aPath.Substring(aCut + 1));
					if (aFound != null && aFound.gameObject.activeInHierarchy) return aFound.gameObject;
				}
				return null;
			}
			foreach (Transform aRoot in Engine.sRoots.ToArray())
			{
				GameObject aFound = FindByName(aRoot, aPath);
				if (aFound != null) return aFound;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string iTag)
		{
			// An undefined tag just finds nothing in this stub, whereas Unity throws for it.
			List<GameObject> aList = new List<GameObject>();
			foreach (Transform aRoot in Engine.sRoots.ToArray())
				foreach (Transform aTrans in aRoot.gameObject.GetComponentsInChildren<Transform>())
					if (aTrans.gameObject.tag == iTag) aList.Add(aTrans.gameObject);
			return aList.ToArray();
		}

		static GameObject FindByName(Transform iTrans, string iName)
		{
			if (!iTrans.gameObject.activeInHierarchy) return null;
			if (iTrans.name == iName) return iTrans.gameObject;
			foreach (Transform aChild in iTrans.mChildren.ToArray())
			{
				GameObject aFound = FindByName(aChild, iName);
				if (aFound != null) return aFound;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			foreach (Transform aChild in mTransform.mChildren.ToArray())
				aChild.gameObject.DestroyNow();
			foreach (Component aComp in mComponents.ToArray())
				if (!(aComp is Transform)) aComp.DestroyNow();
			mTransform.SetParentRaw(null);
			Engine.sRoots.Remove(mTransform);
			mTransform.mDestroyed = true;
			mDestroyed = true;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}
}
