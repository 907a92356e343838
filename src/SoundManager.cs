using System;

public class SoundManager
{
	public static void PlaySFX(AudioEffectType track, float volume = 1f)
	{
		throw new NotImplementedException();
	}

	public static void SetMusicVolume(float volume)
	{
		throw new NotImplementedException();
	}

	public static void SetSFXVolume(float volume)
	{
		throw new NotImplementedException();
	}
}
