// Stand-in for Stan's Assets' MobileNativeDialog (not the real plugin): there are no native popups here; nothing is shown.
public class MobileNativeDialog
{
	public MobileNativeDialog(string title, string message)
	{
	}
}
