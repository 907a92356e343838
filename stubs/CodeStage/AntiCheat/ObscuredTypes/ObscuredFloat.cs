// Stand-in for the Anti-Cheat Toolkit's ObscuredFloat (not the real library): holds the plain float, no hiding; JSON is the plain number.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(Converter))]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
	{
		private readonly float value;

		private ObscuredFloat(float value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.value;
		}

		public bool Equals(ObscuredFloat other)
		{
			return value.Equals(other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat other && Equals(other);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public string ToString(string format, IFormatProvider formatProvider)
		{
			return value.ToString(format, formatProvider);
		}

		private class Converter : JsonConverter<ObscuredFloat>
		{
			public override void WriteJson(JsonWriter writer, ObscuredFloat value, JsonSerializer serializer)
			{
				writer.WriteValue(value.value);
			}

			public override ObscuredFloat ReadJson(JsonReader reader, Type objectType, ObscuredFloat existingValue, bool hasExistingValue, JsonSerializer serializer)
			{
				return reader.Value == null ? default : Convert.ToSingle(reader.Value, CultureInfo.InvariantCulture);
			}
		}
	}
}
