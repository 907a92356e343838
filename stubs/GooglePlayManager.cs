// Stand-in for Stan's Assets' GooglePlayManager (not the real plugin): the signed-in player is a setting, null (not signed in) by default.
public class GooglePlayManager
{
	public static GooglePlayManager Instance { get; } = new GooglePlayManager();

	public GooglePlayerTemplate player { get; set; }
}
