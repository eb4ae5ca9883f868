// Stand-in for the Unity engine's Component and Behaviour: a part of a GameObject, with the
// lookups that forward to it, and the enabled flag with its OnEnable/OnDisable calls.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }

		public override string name
		{
			get { return mGameObject == null ? base.name : mGameObject.name; }
			set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return mGameObject.tag; }
			// Any string is taken as a tag in this stub, whereas Unity throws for a tag that is
			// not defined in its tag manager.
			set { mGameObject.tag = value; }
		}

		public Component GetComponent(Type iType) { return mGameObject.GetComponent(iType); }
		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool iIncludeInactive) where T : Component { return mGameObject.GetComponentsInChildren<T>(iIncludeInactive); }

		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Animation animation { get { return mGameObject.animation; } }
		public AudioSource audio { get { return mGameObject.audio; } }

		public bool CompareTag(string iTag) { return mGameObject.CompareTag(iTag); }

		public void SendMessage(string iMethod) { mGameObject.SendMessage(iMethod); }
		public void SendMessage(string iMethod, object iValue) { mGameObject.SendMessage(iMethod, iValue); }
		public void SendMessage(string iMethod, object iValue, SendMessageOptions iOptions) { mGameObject.SendMessage(iMethod, iValue, iOptions); }
		public void SendMessage(string iMethod, SendMessageOptions iOptions) { mGameObject.SendMessage(iMethod, iOptions); }

		/// <summary>A copy of this component for another object, as Instantiate makes it.</summary>
		internal virtual Component CloneFor(GameObject iOwner)
		{
			Component aCopy = (Component)MemberwiseClone();
			aCopy.mGameObject = iOwner;
			aCopy.mDestroyed = false;
			aCopy.ResetCopy();
			return aCopy;
		}

		internal virtual void ResetCopy() { }

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			if (mGameObject != null) mGameObject.mComponents.Remove(this);
			mDestroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				ActivationChanged();
			}
		}

		internal virtual void ActivationChanged() { }
	}
}
