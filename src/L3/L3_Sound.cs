/*
 * Plays music on one AudioSource and sound effects on eight numbered ones. Prepare creates all of
 * them on a single GameObject when first needed, and again if that object has been destroyed.
 * isMute lives in a static field, so rebuilt sources start with the current mute state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンド（BGM 1チャンネルと SE チャンネル）
/// </summary>
public static class L3_Sound
{
	const int SEChannelCount = 8;

	static GameObject soundObject;
	static AudioSource bgmSource;
	static List<AudioSource> seSources = new List<AudioSource>();
	static bool isMute;

	/// <summary>
	/// BGM 再生（同じ曲が再生中ならそのまま）
	/// </summary>
	public static void PlayBGM(AudioClip clip, bool loop, float volume)
	{
		Prepare();
		bgmSource.loop = loop;
		bgmSource.volume = volume;
		// Only the same clip already playing is left running; loop and volume are still updated.
		if (clip != null && bgmSource.clip == clip && bgmSource.isPlaying) return;
		bgmSource.Stop();
		bgmSource.clip = clip;
		if (clip != null) bgmSource.Play();
	}

	public static void StopBGM()
	{
		Prepare();
		bgmSource.Stop();
	}

	/// <summary>
	/// 指定チャンネルで SE 再生
	/// </summary>
	public static void PlaySE(AudioClip clip, int channel, float volume)
	{
		Prepare();
		// channel must lie in 0..7.
		AudioSource source = seSources[channel];
		source.Stop();
		source.clip = clip;
		source.loop = false;
		source.volume = volume;
		if (clip != null) source.Play();
	}

	/// <summary>
	/// 空いているチャンネルで SE 再生
	/// </summary>
	public static void PlaySEAutoChannel(AudioClip clip, float volume = 1f)
	{
		Prepare();
		// If all eight channels are busy, channel 0 is cut off and reused.
		int channel = 0;
		for (int i = 0; i < seSources.Count; i++)
		{
			if (!seSources[i].isPlaying)
			{
				channel = i;
				break;
			}
		}
		PlaySE(clip, channel, volume);
	}

	/// <summary>
	/// 消音
	/// </summary>
	public static void SetSoundDisable()
	{
		SetMute(true);
	}

	/// <summary>
	/// 消音解除
	/// </summary>
	public static void SetSoundEnable()
	{
		SetMute(false);
	}

	static void SetMute(bool mute)
	{
		isMute = mute;
		Prepare();
		bgmSource.mute = mute;
		foreach (AudioSource source in seSources) source.mute = mute;
	}

	// 鳴らすためのオブジェクト（シーン直下）を用意
	static void Prepare()
	{
		if (soundObject != null) return;
		soundObject = new GameObject("L3_Sound");
		// Drops sources that belonged to the destroyed object before adding new ones.
		seSources.Clear();
		bgmSource = NewSource();
		for (int i = 0; i < SEChannelCount; i++) seSources.Add(NewSource());
	}

	static AudioSource NewSource()
	{
		AudioSource source = soundObject.AddComponent<AudioSource>();
		source.mute = isMute;
		return source;
	}
}
