/*
 * Plays, stops or pauses particle systems from an array assigned in the inspector: one by index,
 * all of them, or all except one index. Each method passes the request straight to the matching
 * ParticleSystem call.
 */
using UnityEngine;

public class ParticlePlayer : MonoBehaviour
{
	public ParticleSystem[] particleSystems;

	public void ParticleSystemPlay(int systemIndex)
	{
		// An index at or past the array length, or an unassigned array, does nothing.
		if(particleSystems != null && systemIndex < particleSystems.Length)
		{
			particleSystems[systemIndex].Play();
		}
	}

	public void ParticleSystemStop(int systemIndex)
	{
		if(particleSystems != null && systemIndex < particleSystems.Length)
		{
			particleSystems[systemIndex].Stop();
		}
	}

	public void ParticleSystemPause(int systemIndex)
	{
		if(particleSystems != null && systemIndex < particleSystems.Length)
		{
			particleSystems[systemIndex].Pause();
		}
	}

	public void ParticleSystemPlayAll()
	{
		// The All and AllBut methods do not check the array for null, so it must be assigned
		// before they are called.
		foreach(ParticleSystem system in particleSystems)
		{
			system.Play();
		}
	}

	public void ParticleSystemStopAll()
	{
		foreach(ParticleSystem system in particleSystems)
		{
			system.Stop();
		}
	}

	public void ParticleSystemPauseAll()
	{
		foreach(ParticleSystem system in particleSystems)
		{
			system.Pause();
		}
	}

	public void ParticleSystemPlayAllBut(int systemIndex)
	{
		// foreach gives no position, so this counter tracks it. An index that matches no element
		// skips nothing: with 3 systems and index 5, all three play.
		int subSystemIndex = 0;

		foreach(ParticleSystem system in particleSystems)
		{
			if(subSystemIndex != systemIndex)
			{
				system.Play();
			}

			subSystemIndex++;
		}
	}

	public void ParticleSystemStopAllBut(int systemIndex)
	{
		int subSystemIndex = 0;

		foreach(ParticleSystem system in particleSystems)
		{
			if(subSystemIndex != systemIndex)
			{
				system.Stop();
			}

			subSystemIndex++;
		}
	}

	public void ParticleSystemPauseAllBut(int systemIndex)
	{
		int subSystemIndex = 0;

		foreach(ParticleSystem system in particleSystems)
		{
			if(subSystemIndex != systemIndex)
			{
				system.Pause();
			}

			subSystemIndex++;
		}
	}
}
