/*
 * Plays the game's music from one kept object: the first instance to wake becomes Instance, is
 * kept across scene loads and takes the AudioSource on its own object; PlayMusic leaves a clip
 * that already plays alone, and ToggleMusic flips mute.
 */
using UnityEngine;

public class Cybenix_MusicControl : MonoBehaviour
{
	public AudioClip mainMusic;

	public AudioClip compMusic;

	private AudioSource audioSource;

	private static Cybenix_MusicControl instance;

	public static Cybenix_MusicControl Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		if (instance != null)
		{
			return;
		}
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayMainMusic()
	{
		PlayMusic(mainMusic);
	}

	public void PlayCompMusic()
	{
		PlayMusic(compMusic);
	}

	public void ToggleMusic()
	{
		audioSource.mute = !audioSource.mute;
	}

	private void PlayMusic(AudioClip clip)
	{
		if (audioSource.clip == clip && audioSource.isPlaying)
		{
			return;
		}
		audioSource.clip = clip;
		audioSource.Play();
	}
}
