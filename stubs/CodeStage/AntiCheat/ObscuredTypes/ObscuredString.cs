// Stand-in for the Anti-Cheat Toolkit's ObscuredString (not the real library): holds the plain string, no hiding.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		private readonly string value;

		private ObscuredString(string value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return value is null ? null : value.value;
		}

		public bool Equals(ObscuredString other)
		{
			return other is not null && value == other.value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ObscuredString);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value;
		}
	}
}
