/// <summary>
/// A single shared instance holds the build number and version string.
/// </summary>
public class BuildInfoSettings
{
	public static BuildInfoSettings Instance { get; } = new BuildInfoSettings();

	public int buildNumber = 1;
	public string BuildVersion = "1.0.0";
}
