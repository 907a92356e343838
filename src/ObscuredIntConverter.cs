/*
 * Lets Newtonsoft.Json store ObscuredInt fields as plain JSON numbers, written as int and read
 * back through Convert.ToInt32 with the invariant culture.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

/// <summary>
/// Writes an ObscuredInt as its plain number and reads it back.
/// </summary>
public class ObscuredIntConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(ObscuredInt);
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		// A null token gives the default ObscuredInt; a number outside int range throws, and 2.5
		// rounds to even, giving 2.
		return reader.Value == null ? default(ObscuredInt) : (ObscuredInt)Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture);
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		writer.WriteValue((int)(ObscuredInt)value);
	}
}
