// Stand-in for Stan's Assets' MobileNativeRateUs (not the real plugin): there are no native popups here; Start answers at once
// with the setting Answer, as if the player had picked it (REMIND by default).
using System;

public class MobileNativeRateUs
{
	public static MNDialogResult Answer = MNDialogResult.REMIND;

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
		OnComplete?.Invoke(Answer);
	}
}
