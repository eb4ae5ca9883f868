using System.Collections;
using UnityEngine;

/// <summary>
/// A soldier's 3D model: its kind, body type, weapon and the animation it plays.
/// </summary>
public class SangoAvatar : MonoBehaviour
{
	public string mBodyType = string.Empty;
	public int mNpcID;
	public ushort mWeaponID;
	public eSangoAnim mAnim;

	public IEnumerator SetNPCID(int iID)
	{
		mNpcID = iID;
		yield return true;
	}

	public IEnumerator SetWeapon(ushort iID, bool iLight)
	{
		mWeaponID = iID;
		yield return true;
	}

	public IEnumerator PlayAnim(eSangoAnim iAnim)
	{
		mAnim = iAnim;
		yield return true;
	}
}

/// <summary>
/// A model's animations.
/// </summary>
public enum eSangoAnim
{
	Ready = 0,
	Jump,
	SpAtk1,
	SpAtk2,
	Hited,
	Down,
}
