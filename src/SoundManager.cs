/// <summary>
/// Plays the sound effects on the device's audio output at the player's effects volume, and sets
/// the music volume there.
/// </summary>
public class SoundManager
{
	static float sfxVolume = 1f;

	public static void PlaySFX(AudioEffectType track, float volume = 1f)
	{
		AudioDevice.Played.Add((track.ToString(), volume * sfxVolume));
	}

	public static void SetMusicVolume(float volume)
	{
		AudioDevice.MusicVolume = volume;
	}

	public static void SetSFXVolume(float volume)
	{
		sfxVolume = volume;
	}
}
