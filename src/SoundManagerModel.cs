/*
 * Plays sound effects and background music by name from an SFXData asset. It clones template
 * AudioSources and parents each clone to this object. Awake sets the static instance and takes
 * both lists from the asset, so name lookups before Awake search the empty initial lists. Effects
 * start after their own delay in a coroutine. PlayBGMusic fades the current track out while a new
 * one fades in. Muting goes through exposed AudioMixer parameters, and StopAllSounds destroys
 * every child source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManagerModel : MonoBehaviour
{
	public static SoundManagerModel instance;

	public SFXData soundsScriptable;

	private List<SoundEffect> playingMusics;

	private AudioSource currentBGMusic;

	public AudioSource sfxHolder;

	public AudioSource musicHolder;

	public AudioMixer audioMixer;

	public List<SoundEffect> soundEffects = new List<SoundEffect>();

	public List<SoundEffect> musicsAndLoopables = new List<SoundEffect>();

	public bool isSFXMute;

	public bool isMusicMute;

	private void Awake()
	{
		SoundManagerModel.instance = this;
		// Assigning the lists stores references to the asset's lists, so changes to either side
		// show in the other.
		this.soundEffects = this.soundsScriptable.sfxList;
		this.musicsAndLoopables = this.soundsScriptable.musicList;
	}

	/// <summary>
	/// An unknown name is ignored and nothing plays.
	/// </summary>
	public void PlaySoundEffect(string sfxName)
	{
		SoundEffect soundEffectByName = this.GetSoundEffectByName(sfxName);
		if (soundEffectByName != null)
		{
			base.StartCoroutine(this.CreateSound(soundEffectByName, soundEffectByName.delay));
		}
	}

	private IEnumerator CreateSound(SoundEffect sound, float delay)
	{
		yield return new WaitForSeconds(delay);
		AudioSource _audioSource = UnityEngine.Object.Instantiate<AudioSource>(this.sfxHolder);
		_audioSource.clip = this.RandomizeSFX(sound);
		_audioSource.gameObject.AddComponent<SoundDisabler>();
		if (sound.hasPitchRandomization)
		{
			// Pitch 0.98 to 1.01 and volume 0.25 to 0.35, but only when randomization is on;
			// otherwise the template's values stay.
			_audioSource.pitch = UnityEngine.Random.Range(0.98f, 1.01f);
			_audioSource.volume = UnityEngine.Random.Range(0.25f, 0.35f);
		}
		if (sound.isLoop)
		{
			_audioSource.loop = true;
		}
		_audioSource.gameObject.SetActive(true);
		// Parenting under this object lets StopAllSounds find and destroy the clone.
		_audioSource.transform.SetParent(base.gameObject.transform);
		yield break;
	}

	private void CreateMusic(SoundEffect music)
	{
		AudioSource audioSource = UnityEngine.Object.Instantiate<AudioSource>(this.musicHolder);
		audioSource.clip = this.RandomizeSFX(music);
		audioSource.gameObject.AddComponent<SoundDisabler>();
		if (music.isLoop)
		{
			audioSource.loop = true;
		}
		// Only the newest track is tracked. Older tracks stay as stopped children after their
		// fade-out until StopAllSounds removes them.
		this.currentBGMusic = audioSource;
		audioSource.gameObject.SetActive(true);
		audioSource.transform.SetParent(base.gameObject.transform);
		base.StartCoroutine(this.AudioFadeIn(audioSource));
	}

	public void PlayBGMusic(string musicName)
	{
		// The old track's fade-out coroutine and the new track's fade-in run at the same time,
		// giving a crossfade.
		if (this.currentBGMusic != null && this.currentBGMusic.isPlaying)
		{
			this.StopBGMusic();
		}
		this.SetBGMusic(musicName);
	}

	public void StopBGMusic()
	{
		if (this.currentBGMusic != null && this.currentBGMusic.isPlaying)
		{
			base.StartCoroutine(this.AudioFadeOut(this.currentBGMusic));
		}
	}

	private void SetBGMusic(string musicName)
	{
		this.CreateMusic(this.GetMusicByName(musicName));
	}

	/// <summary>
	/// Rises 0.3 per second up to 0.5, so the fade takes about 1.7 seconds; the last frame can push
	/// the volume slightly past 0.5.
	/// </summary>
	private IEnumerator AudioFadeIn(AudioSource audioSource)
	{
		audioSource.volume = 0f;
		if (audioSource != null)
		{
			while (audioSource != null && audioSource.volume < 0.5f)
			{
				audioSource.volume += Time.deltaTime * 0.3f;
				yield return null;
			}
		}
		yield break;
	}

	/// <summary>
	/// Falls by 0.5 per second, so fading from 0.5 takes about one second. The source is then
	/// stopped but not destroyed; the loop checks for null because the source may be destroyed
	/// while it fades.
	/// </summary>
	private IEnumerator AudioFadeOut(AudioSource audioSource)
	{
		while (audioSource != null && audioSource.volume > 0f)
		{
			audioSource.volume -= Time.deltaTime * 0.5f;
			yield return null;
		}
		if (audioSource != null)
			audioSource.Stop();
		yield break;
	}

	private AudioClip RandomizeSFX(SoundEffect sfx)
	{
		// The integer Range excludes its upper bound, so with 3 clips the index is 0, 1 or 2.
		int index = UnityEngine.Random.Range(0, sfx.audioClip.Count);
		return sfx.audioClip[index];
	}

	private SoundEffect GetMusicByName(string musicName)
	{
		int count = this.musicsAndLoopables.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.musicsAndLoopables[i].name == musicName)
			{
				return this.musicsAndLoopables[i];
			}
		}
		return null;
	}

	private SoundEffect GetSoundEffectByName(string sfxName)
	{
		int count = this.soundEffects.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.soundEffects[i].name == sfxName)
			{
				return this.soundEffects[i];
			}
		}
		return null;
	}

	public void MuteMusic()
	{
		// -80 dB is the Unity mixer's floor, which is effectively silent, and 0 dB restores normal
		// level. The names "musicVol" and "sfxVol" must match the mixer's exposed parameters.
		this.audioMixer.SetFloat("musicVol", -80f);
	}

	public void UnMuteMusic()
	{
		this.audioMixer.SetFloat("musicVol", 0f);
	}

	public void MuteSFX()
	{
		this.audioMixer.SetFloat("sfxVol", -80f);
	}

	public void UnMuteSFX()
	{
		this.audioMixer.SetFloat("sfxVol", 0f);
	}

	public void StopAllSounds()
	{
		int childCount = base.transform.childCount;
		// Destroy is deferred until the end of the frame, so the children keep their indices while
		// this loop runs.
		for (int i = 0; i < childCount; i++)
		{
			UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
		}
	}
}
