/*
 * Plays one-shot clips through the AudioSource on its own object, which Awake caches along with
 * the static instance. Callers use PlayOneShotClip directly or, while this is enabled, raise
 * playSingleshotsounds with a clip's name as sender.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	public AudioClip checkpointClip, hitClip;
	// The clips that AceEvents.playSingleshotsounds names (Jump, Coin).
	public AudioClip[] clips;
	AudioSource source;

	void Awake ()
	{
		instance = this;
		source = GetComponent<AudioSource> ();
	}

	void OnEnable ()
	{
		AceEvents.playSingleshotsounds += PlayNamedClip;
	}

	void OnDisable ()
	{
		AceEvents.playSingleshotsounds -= PlayNamedClip;
	}

	public void PlayOneShotClip (AudioClip clip)
	{
		source.PlayOneShot (clip);
	}

	void PlayNamedClip (object clipName, EventArgs args)
	{
		PlayOneShotClip (Array.Find (clips, clip => clip.name == (string) clipName));
	}
}
