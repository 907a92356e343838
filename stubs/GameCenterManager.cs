// Stand-in for Stan's Assets' GameCenterManager (not the real plugin): the signed-in player is a setting, null (not signed in) by default.
public static class GameCenterManager
{
	public static GK_Player Player { get; set; }
}
