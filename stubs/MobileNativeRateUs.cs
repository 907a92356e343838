// Stand-in for Stan's Assets' MobileNativeRateUs (not the real plugin): there are no native popups here; Start counts the
// popup in Shown and answers at once with the setting Answer, as if the player had picked it (REMIND by default).
using System;

public class MobileNativeRateUs
{
	public static MNDialogResult Answer = MNDialogResult.REMIND;
	public static int Shown;

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeRateUs(string title, string message)
	{
	}

	public void SetAppleId(string appleId)
	{
	}

	public void SetAndroidAppUrl(string url)
	{
	}

	public void Start()
	{
		Shown++;
		OnComplete?.Invoke(Answer);
	}
}
