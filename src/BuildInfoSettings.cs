public class BuildInfoSettings
{
	public static BuildInfoSettings Instance { get; } = new BuildInfoSettings();

	public int buildNumber;
	public string BuildVersion;
}
