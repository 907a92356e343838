using System;

// The battle's one random source (BCombatModel.random, reached also as unit.random and
// skill.random). It is seeded, so the same seed and the same choices replay the same battle.
public class BRandom
{
	Random random;

	public BRandom(int seed)
	{
		random = new Random(seed);
	}

	// Both ends can come out, as in Unity: 0..1 gives 0 and 1 too.
	public float Range(float min, float max)
	{
		return min + (max - min) * (random.Next(0, 16777217) / 16777216f);
	}

	// max is left out; with max not above min, min comes back.
	public int Range(int min, int max)
	{
		return max <= min ? min : random.Next(min, max);
	}
}
