using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound: one background music source and the sound effects, each switched by
/// mPlayMusic and mPlayEffect. Sounds are loaded from Resources by name.
/// </summary>
public class MMusic : MonoBehaviour
{
	public static MMusic Self;

	public string mAudioBaseName = string.Empty;
	public bool mPlayMusic = true;
	public bool mPlayEffect = true;

	AudioSource mBackSource;
	readonly List<AudioSource> mEffSourceList = new List<AudioSource>();
	readonly Dictionary<string, AudioClip> mAudioDic = new Dictionary<string, AudioClip>();

	void Awake()
	{
		Self = this;
		mBackSource = gameObject.AddComponent<AudioSource>();
		mBackSource.loop = true;
	}

	void OnDestroy()
	{
		if (Self == this)
			Self = null;
	}

	public AudioSource BackSource
	{
		get { return mBackSource; }
	}

	public void AddAudio(TAudioDataType[] iDataAy)
	{
		foreach (TAudioDataType aData in iDataAy)
			mAudioDic[aData.Name] = aData.Audio;
	}

	/// <summary>
	/// Loads the background music and plays it while music is on.
	/// </summary>
	public IEnumerator PlayBackFormBundle(string iPath)
	{
		mBackSource.clip = Resources.Load(iPath, typeof(AudioClip)) as AudioClip;
		yield return true;
		PlayBack();
	}

	public void PlayBack()
	{
		if (mPlayMusic && mBackSource.clip != null)
			mBackSource.Play();
	}

	public void StopBack()
	{
		mBackSource.Stop();
	}

	/// <summary>
	/// Stops the music and lets its clip go.
	/// </summary>
	public void StopAndClearAllMusic()
	{
		mBackSource.Stop();
		mBackSource.clip = null;
	}

	/// <summary>
	/// Plays a sound effect once, while effects are on.
	/// </summary>
	public IEnumerator PlayEffFormStream(string iName)
	{
		if (!mPlayEffect)
			yield break;
		string aName = System.IO.Path.GetFileNameWithoutExtension(iName);
		AudioClip aClip;
		if (!mAudioDic.TryGetValue(aName, out aClip))
			aClip = Resources.Load("Audio/" + aName, typeof(AudioClip)) as AudioClip;
		AudioSource aSource = gameObject.AddComponent<AudioSource>();
		aSource.clip = aClip;
		aSource.Play();
		mEffSourceList.Add(aSource);
		yield return true;
	}

	public void StopEff()
	{
		foreach (AudioSource aSource in mEffSourceList)
			aSource.Stop();
	}

	public void StopAndClearAllEff()
	{
		foreach (AudioSource aSource in mEffSourceList)
			Destroy(aSource);
		mEffSourceList.Clear();
	}
}
