/*
 * Plays clips loaded from Resources under Audio/, named after the enum members: one-shot action
 * sounds and a single looping continuous sound. Awake loads both maps, builds a child object to
 * hold every AudioSource, registers Instance and leaves sound off until SoundEnabled is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundBlaster : MonoBehaviour
{
	public enum ActionType
	{
		Click,
		Swipe,
	}

	public enum ContinuousType
	{
		Good,
		Bad,
	}

	private Dictionary<string, AudioClip> mActionClips;
	private Dictionary<string, AudioClip> mContinuousClips;

	private GameObject mRoot;
	private AudioSource mCurrentContinuousSource;

	public static SoundBlaster Instance { get; private set; }

	public bool SoundEnabled { get; set; }

	public void PlayClick()
	{
		PlayActionSound(ActionType.Click);
	}

	public void PlayActionSound(ActionType type)
	{
		if (!SoundEnabled) return;

		// Keys are the enum names, so each member is present; a clip missing from Resources is
		// stored as null and CreateSource then plays nothing.
		AudioClip clip = mActionClips[type.ToString()];
		AudioSource source = Instance.CreateSource(clip, true);
	}

	public void PlayContinuousSound(ContinuousType type)
	{
		if (!SoundEnabled) return;

		AudioClip clip = mContinuousClips[type.ToString()];
		AudioSource source = Instance.CreateSource(clip, false);
		// The previous looping source is removed first, so at most one loops; if the new clip is
		// null, the old one still stops and the field becomes null.
		if (mCurrentContinuousSource != null)
		{
			Destroy(mCurrentContinuousSource);
		}
		mCurrentContinuousSource = source;
	}

	#region production

	void Awake()
	{
		string[] actionClipNames = Enum.GetNames(typeof(ActionType));
		string[] continuousClipNames = Enum.GetNames(typeof(ContinuousType));

		mActionClips = LoadClips(actionClipNames);
		mContinuousClips = LoadClips(continuousClipNames);

		mRoot = new GameObject("SoundBlasterAudioSources");
		mRoot.SetParent(gameObject, true);
		mRoot.AddComponent<AudioListener>();

		//Register this instance
		SoundBlaster.Instance = this;
		SoundEnabled = false;
	}

	private Dictionary<string, AudioClip> LoadClips(string[] clipNames)
	{
		Dictionary<string, AudioClip> dictionary = new Dictionary<string, AudioClip>();

		for (int i = 0; i < clipNames.Length; i++)
		{
			string clipName = clipNames[i];
			AudioClip clip = Resources.Load<AudioClip>(string.Format("Audio/{0}", clipName));

			dictionary.Add(clipName, clip);
		}

		return dictionary;
	}

	private AudioSource CreateSource(AudioClip clip, bool autoDestroy)
	{
		if (clip == null) return null;

		AudioSource source = mRoot.AddComponent<AudioSource>();
		source.clip = clip;
		// Continuous sources loop until replaced; action sources play once and are destroyed after
		// clip.length seconds, so a 0.5 s click is removed 0.5 s later.
		source.loop = !autoDestroy;
		source.Play();

		if (autoDestroy)
		{
			Destroy(source, clip.length);
		}
		return source;
	}

	#endregion
}
