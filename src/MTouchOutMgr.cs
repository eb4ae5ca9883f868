using UnityEngine;

/// <summary>
/// The plane behind the screens that takes the touches outside them.
/// </summary>
public class MTouchOutMgr : MonoBehaviour
{
	public GameObject mTouchPlane;

	public void Init(string iPrefabPath)
	{
		mTouchPlane = GBuild.BuildPrefab(iPrefabPath);
		this.AddChild(mTouchPlane);
		mTouchPlane.AddComponent<BoxCollider>();
	}
}
