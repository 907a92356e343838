using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

/// <summary>
/// Writes an ObscuredString as its plain string and reads it back.
/// </summary>
public class ObscuredStringConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(ObscuredString);
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		return (ObscuredString)(string)reader.Value;
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		writer.WriteValue((string)(ObscuredString)value);
	}
}
