// Stand-in for Stan's Assets' MNDialogResult (not the real plugin): how the player closed a native rate-us popup.
public enum MNDialogResult
{
	RATED,
	REMIND,
	DECLINED
}
