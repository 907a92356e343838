/*
 * Checks the localization layer end to end: how the first language is chosen from the device
 * language and then from the saved one, how lookups and placeholder formatting behave for present
 * and missing keys, and how a resx file placed in the Resources folder is converted to a csv table
 * that LanguageManager loads. Each test resets the engine host and points the persistent data path
 * at its own temporary folder. Dispose switches back to English and removes any files the
 * conversion wrote, so later tests start from English and the shipped tables.
 */
using System;
using System.IO;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class LanguageTests : IDisposable
{
	readonly string previousPath = Application.persistentDataPath;
	/// <summary>
	/// The GUID makes the folder unique to each test instance, so runs do not share persistent
	/// files.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "lang-tests-" + Guid.NewGuid().ToString("N"));
	// Where LocalizationConverter writes and Resources.Load reads: the Resources folder beside the assembly.
	readonly string localization = Path.Combine(Application.dataPath, "Resources", "Localization");

	public LanguageTests()
	{
		EngineHost.Reset();
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		// English is set back before the reset so the next test does not start in the language
		// this one switched to.
		LanguageManager.Instance.ChangeLanguage("en");
		Application.systemLanguage = SystemLanguage.English;
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		Directory.Delete(folder, true);
		// Only the conversion test creates LanguageData, so its csv output and the
		// streaming-assets copy are removed along with it.
		if (Directory.Exists(Path.Combine(localization, "LanguageData")))
		{
			Directory.Delete(Path.Combine(localization, "LanguageData"), true);
			File.Delete(Path.Combine(localization, "nl.csv"));
			Directory.Delete(Application.streamingAssetsPath, true);
		}
	}

	// Both singletons are created once per process; clearing them lets a test see the first access again.
	static void ForgetLoadedLanguage()
	{
		typeof(LanguageManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(Localization).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void FirstUseTakesTheDeviceLanguageThenTheSavedOne()
	{
		Application.systemLanguage = SystemLanguage.French;
		// With both singletons gone, the next Instance access repeats first-run start-up. That
		// takes French from the device and saves it under LanguageCode.
		ForgetLoadedLanguage();
		Assert.Equal("Options", Localization.Instance.GetText("OptionsDlg.Title"));
		Assert.Equal("fr", PlayerPrefs.GetString("LanguageCode"));

		Application.systemLanguage = SystemLanguage.German;
		// A saved code now exists, so the German device language is ignored and French is loaded
		// again.
		ForgetLoadedLanguage();
		Assert.Equal("Options", Localization.Instance.GetText("OptionsDlg.Title"));
		Assert.Equal("fr", LanguageManager.Instance.GetLanguageCode());

		PlayerPrefs.SetString("LanguageCode", "nl");
		Assert.Equal("de", LanguageManager.Instance.GetLanguageCode());
	}

	[Fact]
	public void ChangeLanguageLoadsTheTableThatLocalizationReads()
	{
		LanguageManager.Instance.ChangeLanguage(new SmartCultureInfo("pt-BR", "português (Brasil)"));
		Assert.Equal("pt-BR", PlayerPrefs.GetString("LanguageCode"));
		Localization localization = Localization.Instance;

		// A key with a trailing U+FEFF character still finds its entry.
		Assert.Equal("Locked", localization.GetText("Campaign.Locked\uFEFF"));
		Assert.True(localization.HasKey("GuildTermsDlg.Title\uFEFF"));
		// GetFormatedText replaces the named placeholder in the table's text. The array form pairs
		// names with values, HP with 5 and Turns with 3, and the table's text wins over the
		// default passed in.
		Assert.Equal("Ends in 2:00", localization.GetFormatedText("Campaign.EndsIn", "Countdown", "2:00"));
		Assert.Equal("Regen 5 HP every 3 turns", localization.GetFormatedText("Heroes.GearBonus.HPRegenTurns", "[HP] HP every [Turns] turns", new[] { "HP", "Turns" }, new[] { "5", "3" }));

		Assert.False(localization.HasKey("No.Such.Key"));
		// A missing key with no default comes back as ERR: followed by the key. With a default,
		// the default is returned, and its placeholders are still filled, as -4 shows.
		Assert.Equal("ERR:No.Such.Key", localization.GetText("No.Such.Key"));
		Assert.Equal("Fallback", localization.GetText("No.Such.Key", "Fallback"));
		Assert.Equal("-4 HP every turn", localization.GetFormatedText("No.Such.Key", "[HP] HP every turn", "HP", "-4"));
	}

	[Fact]
	public void ConvertedResxIsReadBackByLanguageManager()
	{
		Directory.CreateDirectory(Path.Combine(localization, "LanguageData"));
		File.WriteAllText(Path.Combine(localization, "LanguageData", "Language.nl.resx"),
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<root>\n" +
			"  <data name=\"Greeting.Title\" xml:space=\"preserve\"><value>Hallo, [Name]</value></data>\n" +
			"  <data name=\"Greeting.Body\" xml:space=\"preserve\"><value>Regel een\nRegel twee</value></data>\n" +
			"</root>\n");
		// The converter does its work on the next frame and writes nl.csv into the Localization
		// folder beside LanguageData.
		new GameObject("Converter").AddComponent<LocalizationConverter>();
		EngineHost.Frame(0.1f);

		LanguageManager.Instance.ChangeLanguage("nl");
		Assert.Equal("Hallo, Bo", Localization.Instance.GetFormatedText("Greeting.Title", "Name", "Bo"));
		Assert.Equal("Regel een\nRegel twee", Localization.Instance.GetText("Greeting.Body"));

		string converted = File.ReadAllText(Path.Combine(localization, "nl.csv"));
		string copy = Path.Combine(Application.streamingAssetsPath, "Localization", "nl.csv");
		Directory.CreateDirectory(Path.GetDirectoryName(copy));
		// The streaming-assets copy is given CRLF line endings. LocalizationConverterNewLines must
		// turn them back into LF within one frame for the final equality to hold.
		File.WriteAllText(copy, converted.Replace("\n", "\r\n"));
		new GameObject("NewLines").AddComponent<LocalizationConverterNewLines>();
		EngineHost.Frame(0.1f);
		Assert.Equal(converted, File.ReadAllText(copy));
	}
}
