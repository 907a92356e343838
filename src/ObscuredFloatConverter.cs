/*
 * Lets Newtonsoft.Json store ObscuredFloat fields as plain JSON numbers: writing casts the value
 * to float, and reading converts whatever number token arrives using the invariant culture.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

/// <summary>
/// Writes an ObscuredFloat as its plain number and reads it back.
/// </summary>
public class ObscuredFloatConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(ObscuredFloat);
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		// A JSON null gives the default ObscuredFloat, and an integer token converts too, so 5
		// reads as 5f.
		return reader.Value == null ? default(ObscuredFloat) : (ObscuredFloat)Convert.ToSingle(reader.Value, CultureInfo.InvariantCulture);
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		writer.WriteValue((float)(ObscuredFloat)value);
	}
}
