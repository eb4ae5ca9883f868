using System.Collections;
using UnityEngine;

/// <summary>
/// A 3D soldier or NPC: its model (oRole, from Resources/Sango), its weapon, its shadow and its
/// boss particle; plays its clips.
/// </summary>
public class SangoAvatar : MonoBehaviour
{
	public Avatar mAvatar;
	public GameObject oRole;
	public GameObject mShadow;
	/// <summary>The model's body kind, e.g. "SC".</summary>
	public string mBodyType = string.Empty;
	GameObject mWeapon;

	void Awake()
	{
		mAvatar = GetComponent<Avatar>();
		if (mAvatar == null)
			mAvatar = gameObject.AddComponent<Avatar>();
		mShadow = (GameObject)Instantiate(Resources.Load("Sango/shadow", typeof(GameObject)));
		this.AddChild(mShadow);
	}

	/// <summary>
	/// Puts the model of iID (its marked look when iMarked) in place of the one shown.
	/// </summary>
	public IEnumerator SetNPCID(int iID, bool iMarked = false)
	{
		Clear();
		oRole = GBuild.BuildPrefab("Sango/" + iID + (iMarked ? "_M" : string.Empty));
		this.AddChild(oRole);
		oRole.LocalPostion(Vector3.zero);
		mAvatar.mOrigScale = oRole.transform.localScale;
		yield return true;
	}

	/// <summary>
	/// Puts the weapon iWID in the model's hand (on the avatar when no model is shown), with its
	/// light when asked; 0 is no weapon.
	/// </summary>
	public IEnumerator SetWeapon(ushort iWID, bool iLight)
	{
		if (mWeapon != null)
			Destroy(mWeapon);
		mWeapon = null;
		if (iWID == 0)
			yield break;
		mWeapon = GBuild.BuildPrefab("Sango/Weapon_" + iWID);
		(oRole != null ? oRole : gameObject).AddChild(mWeapon);
		mWeapon.FindChild("Light").gameObject.SetActive(iLight);
		yield return true;
	}

	/// <summary>
	/// Plays the clip on the model and waits until it has played once.
	/// </summary>
	public IEnumerator PlayAnim(eSangoAnim iAnim)
	{
		if (oRole == null)
			yield break;
		Animation aAnim = oRole.animation;
		aAnim.Play(iAnim.ToString());
		yield return new WaitForSeconds(aAnim[iAnim.ToString()].length);
	}

	public void SetBossParticleVisible(bool iVisible)
	{
		if (oRole != null)
			oRole.FindChild("BossParticle").gameObject.SetActive(iVisible);
	}

	/// <summary>
	/// Takes the model and its weapon away.
	/// </summary>
	public void Clear()
	{
		if (mWeapon != null)
			Destroy(mWeapon);
		if (oRole != null)
			Destroy(oRole);
		oRole = null;
		mWeapon = null;
	}
}
