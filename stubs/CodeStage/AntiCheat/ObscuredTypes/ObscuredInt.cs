// Stand-in for the Anti-Cheat Toolkit's ObscuredInt (not the real library): holds the plain int, no hiding; JSON is the plain number.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(Converter))]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
	{
		private readonly int value;

		private ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.value;
		}

		public static ObscuredInt operator ++(ObscuredInt input)
		{
			return input.value + 1;
		}

		public static ObscuredInt operator --(ObscuredInt input)
		{
			return input.value - 1;
		}

		public bool Equals(ObscuredInt other)
		{
			return value == other.value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt other && Equals(other);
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

		private class Converter : JsonConverter<ObscuredInt>
		{
			public override void WriteJson(JsonWriter writer, ObscuredInt value, JsonSerializer serializer)
			{
				writer.WriteValue(value.value);
			}

			public override ObscuredInt ReadJson(JsonReader reader, Type objectType, ObscuredInt existingValue, bool hasExistingValue, JsonSerializer serializer)
			{
				return reader.Value == null ? default : Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture);
			}
		}
	}
}
