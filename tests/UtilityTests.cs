/*
 * Pins down small helper methods with fixed inputs and exact expected outputs: time formatting,
 * epoch conversion, string parsing, integer division, enum and weapon-class parsing, FastAction,
 * XML dictionaries, save-version checks and loot rolls. Each test stands alone. The only shared
 * state is the two size-tag constants and a Unity log handler, which one test adds and then
 * removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Renromex.Framework.Utils;
using TMPro;
using Xunit;

public class UtilityTests
{
	/// <summary>
	/// TextMeshPro rich-text tags that shrink unit letters to 75% and then restore full size; the
	/// expected strings are built from them.
	/// </summary>
	const string S = "<size=75%>";
	const string E = "<size=100%>";

	[Fact]
	public void TimeRemainingToTKFormatPicksUnitsByRange()
	{
		// 17.5 days gives "2w 3d"; the extra twelve hours are dropped because only two units are
		// shown.
		Assert.Equal("2" + S + "w" + E + " 3" + S + "d" + E, TimeUtils.TimeRemainingToTKFormat(TimeSpan.FromDays(17.5)));
		// Five hours takes the plural "hrs", and a whole day shows no zero hours.
		Assert.Equal("1" + S + "d" + E + " 5" + S + "hr" + "s" + E, TimeUtils.TimeRemainingToTKFormat(new TimeSpan(1, 5, 0, 0)));
		Assert.Equal("1" + S + "d" + E, TimeUtils.TimeRemainingToTKFormat(TimeSpan.FromDays(1)));
		// Under a day the output changes to a clock: 90 minutes is 1:30:00, 65 seconds is 1:05,
		// and negative values clamp to 0:00.
		Assert.Equal("1:30:00", TimeUtils.TimeRemainingToTKFormat(TimeSpan.FromMinutes(90)));
		Assert.Equal("1:05", TimeUtils.TimeRemainingToTKFormat(TimeSpan.FromSeconds(65)));
		Assert.Equal("0:00", TimeUtils.TimeRemainingToTKFormat(TimeSpan.FromSeconds(-30)));
	}

	[Fact]
	public void TimeRemainingToTKSentenceFormatKeepsTwoUnits()
	{
		// Sentence format keeps two units (90 minutes is 1hr 30m) and drops zero parts; a negative
		// value gives "0s" with no size tags.
		Assert.Equal("1" + S + "hr" + E + " 30" + S + "m" + E, TimeUtils.TimeRemainingToTKSentenceFormat(TimeSpan.FromMinutes(90)));
		Assert.Equal("2" + S + "m" + E, TimeUtils.TimeRemainingToTKSentenceFormat(TimeSpan.FromMinutes(2)));
		Assert.Equal("45" + S + "s" + E, TimeUtils.TimeRemainingToTKSentenceFormat(TimeSpan.FromSeconds(45)));
		Assert.Equal("1" + S + "w" + E, TimeUtils.TimeRemainingToTKSentenceFormat(TimeSpan.FromDays(7)));
		Assert.Equal("0s", TimeUtils.TimeRemainingToTKSentenceFormat(TimeSpan.FromSeconds(-5)));
	}

	[Fact]
	public void EpochConversionsRoundTripAndMinDateCountsAsUnset()
	{
		DateTime date = new DateTime(2020, 5, 17, 8, 30, 0);
		// 2020-05-17 08:30 is 1589704200 seconds after the Unix epoch in UTC, times 1000 for
		// milliseconds.
		Assert.Equal(1589704200000d, TimeUtils.EpochTimeFromDateTime(date));
		Assert.Equal(date, TimeUtils.DateTimeFromEpochTime(1589704200000d));
		// A date six months after DateTime.MinValue still counts as unset, so the check is not
		// exact equality.
		Assert.True(TimeUtils.IsMinDate(DateTime.MinValue.AddMonths(6)));
		Assert.False(TimeUtils.IsMinDate(date));
	}

	[Fact]
	public void ParseUtilReadsListsAndHitPointFormulas()
	{
		Assert.Equal(new List<int> { 1, 2, 3 }, ParseUtil.ParseIntList("1,2,3"));
		// A trailing comma leaves an empty item, which throws FormatException instead of being
		// skipped.
		Assert.Throws<FormatException>(() => ParseUtil.ParseIntList("1,2,"));

		int baseHP = 0;
		float hpPerLevel = 0;
		// "450 + 4x" splits into base 450 and 4 per level; a formula with no second part throws
		// IndexOutOfRangeException.
		ParseUtil.ParseHP("450 + 4x", ref baseHP, ref hpPerLevel);
		Assert.Equal(450, baseHP);
		Assert.Equal(4f, hpPerLevel);
		Assert.Throws<IndexOutOfRangeException>(() => ParseUtil.ParseHP("450", ref baseHP, ref hpPerLevel));
	}

	[Fact]
	public void DivideIntOverAmountGivesTheRemainderToTheFirstParts()
	{
		// 10 over 3 gives 3 each with remainder 1, and the remainder goes to the first part.
		Assert.Equal(new[] { 4, 3, 3 }, MathUtil.DivideIntOverAmount(10, 3));
	}

	[Fact]
	public void TryParseEnumIgnoresCaseAndLeavesResultOnFailure()
	{
		DayOfWeek day = DayOfWeek.Monday;
		// Matching ignores case; a failed parse leaves the ref value as it was (Friday here).
		Assert.True(Util.TryParseEnum("friday", ref day));
		Assert.Equal(DayOfWeek.Friday, day);
		Assert.False(Util.TryParseEnum("someday", ref day));
		Assert.Equal(DayOfWeek.Friday, day);
	}

	[Fact]
	public void WeaponClassTypeParserMapsCodesAndNamesAndFallsBack()
	{
		// Short codes such as "2HC" map to enum values.
		Assert.Equal(WeaponClassType.TwoHandedHacking, WeaponClassTypeParser.Parse("2HC"));

		List<string> errors = new List<string>();
		UnityEngine.Application.LogCallback log = (message, stack, type) => errors.Add(message);
		UnityEngine.Application.logMessageReceived += log;
		try
		{
			// An unknown name logs an error showing the lowercased input and falls back to
			// OneHandedSlashing; the handler is removed in finally so later tests don't collect
			// it.
			Assert.Equal(WeaponClassType.OneHandedSlashing, WeaponClassTypeParser.Parse("Trident"));
		}
		finally
		{
			UnityEngine.Application.logMessageReceived -= log;
		}
		Assert.Contains("Invalid weapon class type: trident", errors);
		Assert.Throws<NullReferenceException>(() => WeaponClassTypeParser.Parse(null));
	}

	[Fact]
	public void FastActionCallsInOrderOnceEachAndForgetsRemoved()
	{
		List<string> calls = new List<string>();
		Action first = () => calls.Add("first");
		Action second = () => calls.Add("second");
		FastAction action = new FastAction();
		action.Add(first);
		action.Add(second);
		// Adding the same delegate again doesn't add a second call, and removing it twice does not
		// throw.
		action.Add(first);
		action.Call();
		Assert.Equal(new[] { "first", "second" }, calls);

		calls.Clear();
		action.Remove(first);
		action.Remove(first);
		action.Call();
		Assert.Equal(new[] { "second" }, calls);

		// The two-argument form passes its arguments through in order: 7 and "x" give "x7".
		FastAction<int, string> pair = new FastAction<int, string>();
		pair.Add((n, s) => calls.Add(s + n));
		pair.Call(7, "x");
		Assert.Equal("x7", calls[calls.Count - 1]);
	}

	[Fact]
	public void SerializableDictionaryRoundTripsThroughXml()
	{
		SerializableDictionary<string, int> dictionary = new SerializableDictionary<string, int> { { "gold", 10 }, { "gems", 3 } };
		XmlSerializer serializer = new XmlSerializer(typeof(SerializableDictionary<string, int>));
		StringWriter text = new StringWriter();
		serializer.Serialize(text, dictionary);
		// Entries are written under a dictionary element; an empty element reads back as an empty
		// dictionary.
		Assert.Contains("<dictionary>", text.ToString());

		SerializableDictionary<string, int> read = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader(text.ToString()));
		Assert.Equal(10, read["gold"]);
		Assert.Equal(3, read["gems"]);

		SerializableDictionary<string, int> empty = (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader("<dictionary />"));
		Assert.Empty(empty);

		string twice = "<dictionary><item><key><string>a</string></key><value><int>1</int></value></item><item><key><string>a</string></key><value><int>2</int></value></item></dictionary>";
		// A repeated key makes deserialization throw, and XmlSerializer wraps it in
		// InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(new StringReader(twice)));
	}

	[Fact]
	public void CompatibleSaveMatchesWholeVersionsOnly()
	{
		SKUCompatibleSave save = new SKUCompatibleSave { compatibleSave = new List<string> { "1.2.3", "2.0" } };
		// Init must run before IsCompatibleSave; "2.0" matches 2.0.0, but 1.2.4 does not match
		// "1.2.3".
		save.Init();
		Assert.True(save.IsCompatibleSave(1, 2, 3));
		Assert.True(save.IsCompatibleSave(2, 0, 0));
		Assert.False(save.IsCompatibleSave(1, 2, 4));
	}

	[Fact]
	public void EnemyLootDropFormulaRollsQuantitiesAndTypes()
	{
		EnemyLootDropType other = (EnemyLootDropType)1;
		EnemyLootDropFormulaDef formula = new EnemyLootDropFormulaDef();
		// A default formula rolls 15 for a quantity of 10 with factor 1.
		Assert.Equal(15, formula.RollQty(other, 10, 1f));

		formula.dropChance = new List<EnemyLootDropChanceDef>
		{
			new EnemyLootDropChanceDef { type = EnemyLootDropType.Gold, chance = 0f },
			new EnemyLootDropChanceDef { type = other, chance = 0f }
		};
		// With every chance at zero, the roll returns the last entry; with no entries it throws
		// ArgumentOutOfRangeException.
		Assert.Equal(other, formula.RollDropType());
		formula.dropChance.Clear();
		Assert.Throws<ArgumentOutOfRangeException>(() => formula.RollDropType());
	}
}
