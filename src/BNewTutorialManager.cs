public class BNewTutorialManager
{
	// The tutorial's state lives in the battle scenes, which are not part of this code, so there is nothing to clear.
	public static void SetNull()
	{
	}
}
