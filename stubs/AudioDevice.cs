// Stand-in for the device's sound output (not a real mixer): nothing is heard; it records each sound effect that would
// play, with its volume, and keeps the music volume.
using System.Collections.Generic;

public static class AudioDevice
{
	public static readonly List<(string sound, float volume)> Played = new List<(string sound, float volume)>();
	public static float MusicVolume = 1f;
}
