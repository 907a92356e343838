using UnityEngine;

public class BCombatModel
{
	public BRandom random;
	public float averageTurnDuration;

	public void DebugMessage(string message)
	{
		Debug.Log(message);
	}
}
