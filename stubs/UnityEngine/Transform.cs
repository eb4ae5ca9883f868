// Stand-in for the Unity engine's Transform: parent and children, local and world position,
// rotation and scale, Find by path (which makes an absent child on placeholder art), Translate
// and Rotate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Stores only local position, rotation and scale; world position, rotation and lossy scale are
	/// worked out on each read by walking up the parents, and their setters convert back through
	/// the parent. SetParentRaw relinks a node, moving a parentless one into or out of
	/// Engine.sRoots unless it is destroyed or an asset. SetParent also keeps the world pose and
	/// then tells the GameObject its activation may have changed.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform iParent) { SetParent(iParent, true); }

		/// <summary>As the engine does: by default the world position, rotation and scale stay.</summary>
		public void SetParent(Transform iParent, bool iWorldPositionStays)
		{
			Vector3 aPos = position, aScale = lossyScale;
			Quaternion aRot = rotation;
			SetParentRaw(iParent);
			if (iWorldPositionStays)
			{
				rotation = aRot;
				position = aPos;
				Vector3 aParentScale = iParent == null ? Vector3.one : iParent.lossyScale;
				localScale = new Vector3(Div(aScale.x, aParentScale.x), Div(aScale.y, aParentScale.y), Div(aScale.z, aParentScale.z));
			}
			gameObject.ActivationChanged();
		}

		internal void SetParentRaw(Transform iParent)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			else Engine.sRoots.Remove(this);
			mParent = iParent;
			if (mParent != null) mParent.mChildren.Add(this);
			else if (!mDestroyed && !gameObject.mIsAsset) Engine.sRoots.Add(this);
		}

		internal void CopyLocal(Transform iFrom)
		{
			localPosition = iFrom.localPosition;
			localRotation = iFrom.localRotation;
			localScale = iFrom.localScale;
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 iPoint)
		{
			return position + rotation * Vector3.Scale(lossyScale, iPoint);
		}

		public Vector3 InverseTransformPoint(Vector3 iPoint)
		{
			Vector3 aLocal = Quaternion.Inverse(rotation) * (iPoint - position);
			Vector3 aScale = lossyScale;
			return new Vector3(Div(aLocal.x, aScale.x), Div(aLocal.y, aScale.y), Div(aLocal.z, aScale.z));
		}

		static float Div(float iA, float iB) { return iB == 0 ? 0 : iA / iB; }

		public void Translate(float iX, float iY, float iZ) { Translate(new Vector3(iX, iY, iZ)); }

		/// <summary>Moves along the object's own axes, as the engine's default Space.Self does.</summary>
		public void Translate(Vector3 iMove)
		{
			position = position + rotation * iMove;
		}

		public void Rotate(Vector3 iEuler) { localRotation = localRotation * Quaternion.Euler(iEuler); }
		public void Rotate(float iX, float iY, float iZ) { Rotate(new Vector3(iX, iY, iZ)); }

		public void RotateAround(Vector3 iPoint, Vector3 iAxis, float iAngle)
		{
			Quaternion aTurn = Quaternion.AngleAxis(iAngle, iAxis);
			position = iPoint + aTurn * (position - iPoint);
			rotation = aTurn * rotation;
		}

		/// <summary>A child by name or by a path of names; on placeholder art an absent one is made.</summary>
		public Transform Find(string iPath)
		{
			Transform aFound = FindExisting(iPath);
			if (aFound != null || !gameObject.mPlaceholder || string.IsNullOrEmpty(iPath)) return aFound;
			// Unity's Find returns null for a missing path; this stub instead creates each missing
			// step as a placeholder child.
			Transform aNode = this;
			foreach (string aPart in iPath.Split('/'))
			{
				Transform aNext = aNode.FindExisting(aPart);
				if (aNext == null)
				{
					GameObject aObj = new GameObject(aPart, true);
					aObj.mPlaceholder = true;
					aObj.transform.SetParentRaw(aNode);
					aObj.ActivationChanged();
					aNext = aObj.transform;
				}
				aNode = aNext;
			}
			return aNode;
		}

		public Transform FindChild(string iPath) { return Find(iPath); }

		internal Transform FindExisting(string iPath)
		{
			Transform aNode = this;
			foreach (string aPart in iPath.Split('/'))
			{
				Transform aNext = null;
				foreach (Transform aChild in aNode.mChildren)
				{
					if (aChild.name == aPart && !aChild.mDestroyed) { aNext = aChild; break; }
				}
				if (aNext == null) return null;
				aNode = aNext;
			}
			return aNode;
		}
	}
}
