using System;
using UnityEngine;

// The host's part of start-up, as the title screen does it under Unity: put Main on an object,
// let frames run, call Initialise and poll its progress until it succeeds or fails.
public static class Program
{
	public static int Main()
	{
		GameObject mainObject = new GameObject("Main");
		global::Main main = mainObject.AddComponent<global::Main>();
		EngineHost.Frame(0.02f);
		main.Initialise();

		string lastStage = main.initialiseStage;
		Console.WriteLine("{0,4:0}%  {1}", main.initialiseProgress * 100, lastStage);
		for (int frame = 0; frame < 3000 && !main.initialiseSucceeded.HasValue; frame++)
		{
			EngineHost.Frame(0.02f);
			if (main.initialiseStage != lastStage)
			{
				lastStage = main.initialiseStage;
				Console.WriteLine("{0,4:0}%  {1}", main.initialiseProgress * 100, lastStage);
			}
		}

		if (main.initialiseSucceeded == true)
		{
			Console.WriteLine("Start-up succeeded: {0}; player slots saved: {1}", main.initialiseStage,
				NKDontDestroySingleton<TKProfileService>.getSingleton().GetPlayerSlotsInfo().Count);
			return 0;
		}
		Console.WriteLine("Start-up failed: {0}: {1}", main.initialiseErrorTitle, main.initialiseErrorMessage);
		return 1;
	}
}
