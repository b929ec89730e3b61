/*
 * Plays music and effects through AudioSources added to the singleton's own GameObject, with clips
 * loaded by name from Resources/Sound/. One lazily created source holds the looping background
 * music and also plays one-shots. Effect sources form a pool in mEffects that grows only when
 * every existing source is busy. The static Mute flag is applied to every existing source and
 * copied into each new one, and listeners are told through OnMuteCallback.
 */
using System.Collections.Generic;
using UnityEngine;

/**
* 2D声音: 背景音乐和音效
* 声音按名字从 Resources/Sound/ 载入
* 声源挂在程序入口物体上(MonoSingleton), 静音时回调 OnMuteCallback
*/
public class WJSound2D : MonoSingleton<WJSound2D>
{
	public delegate void EventMute(bool isMute);
	public static event EventMute OnMuteCallback;

	private const string SOUND_PATH = "Sound/";

	private static bool sMute = false;

	private AudioSource mBackground;
	private List<AudioSource> mEffects = new List<AudioSource>();

	/// <summary>
	/// 静音(音乐和音效)
	/// </summary>
	public static bool Mute
	{
		get { return sMute; }
		set
		{
			// An unchanged value returns early, so listeners hear only real changes.
			if (sMute == value)
			{
				return;
			}
			sMute = value;
			Instance.ApplyMute();
			if (OnMuteCallback != null)
			{
				OnMuteCallback(sMute);
			}
		}
	}

	/// <summary>
	/// 播放背景音乐(循环), 正在放同一首时只改音量
	/// </summary>
	public static void PlayBackgroundMusic(string name, float volume)
	{
		WJSound2D sound = Instance;
		AudioClip clip = sound.LoadClip(name);
		if (sound.mBackground == null)
		{
			sound.mBackground = sound.NewSource();
		}
		AudioSource source = sound.mBackground;
		source.volume = volume;
		// The volume is set before this check, so asking for the current track again only changes
		// its volume and does not restart it.
		if (source.clip == clip && source.isPlaying)
		{
			return;
		}
		source.clip = clip;
		source.loop = true;
		source.Play();
	}

	/// <summary>
	/// 播放音效, 返回播放它的声源
	/// </summary>
	public static AudioSource PlayEffect(string name, bool loop = false, float volume = 1f, float delay = 0f)
	{
		return PlayEffect(Instance.LoadClip(name), loop, volume, delay);
	}

	public static AudioSource PlayEffect(AudioClip clip, bool loop = false, float volume = 1f, float delay = 0f)
	{
		AudioSource source = Instance.FreeEffectSource();
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		if (delay > 0f)
		{
			source.PlayDelayed(delay);
		}
		else
		{
			source.Play();
		}
		return source;
	}

	/// <summary>
	/// 放一次(不占用声源, 不能单独停止)
	/// </summary>
	public static void PlayEffectOneShot(string name)
	{
		WJSound2D sound = Instance;
		if (sound.mBackground == null)
		{
			sound.mBackground = sound.NewSource();
		}
		// One-shots play on the background source, so StopAllEffect does not reach them.
		sound.mBackground.PlayOneShot(sound.LoadClip(name));
	}

	public static void StopAllEffect()
	{
		foreach (AudioSource source in Instance.mEffects)
		{
			source.Stop();
		}
	}

	private AudioClip LoadClip(string name)
	{
		return Resources.Load<AudioClip>(SOUND_PATH + name);
	}

	private AudioSource NewSource()
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.mute = sMute;
		return source;
	}

	private AudioSource FreeEffectSource()
	{
		foreach (AudioSource source in mEffects)
		{
			// The first idle source is reused and its old clip overwritten; this is why callers
			// that keep a source compare its clip.
			if (!source.isPlaying)
			{
				return source;
			}
		}
		AudioSource newSource = NewSource();
		mEffects.Add(newSource);
		return newSource;
	}

	private void ApplyMute()
	{
		if (mBackground != null)
		{
			mBackground.mute = sMute;
		}
		foreach (AudioSource source in mEffects)
		{
			source.mute = sMute;
		}
	}
}
