using System;
using Newtonsoft.Json;
using UnityEngine;

// Holds the game's definitions, read once from Resources/GameData.json. In the data a sprite is
// its name (a blank placeholder sprite of that name), gear bonuses are their text
// (GearBonusEffects.Parse), a weapon class is its text (WeaponClassTypeParser.Parse) and a
// dynamic campaign is marked with "$type".
public class DataAsset
{
	static DataAsset instance;

	public static DataAsset Instance
	{
		get
		{
			if(instance == null)
			{
				TextAsset text = Resources.Load("GameData") as TextAsset;
				if(text != null)
				{
					JsonSerializerSettings settings = new JsonSerializerSettings();
					settings.TypeNameHandling = TypeNameHandling.Auto;
					settings.Converters.Add(new TextConverter());
					instance = new DataAsset();
					instance.def = JsonConvert.DeserializeObject<DataDefAsset>(text.text, settings);
				}
			}
			return instance;
		}
	}

	public DataDefAsset def;

	class TextConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Sprite) || objectType == typeof(GearBonusEffects) || objectType == typeof(WeaponClassType);
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			string text = (string)reader.Value;
			if(objectType == typeof(Sprite))
			{
				return text == null ? null : new Sprite { name = text };
			}
			if(objectType == typeof(GearBonusEffects))
			{
				return GearBonusEffects.Parse(text);
			}
			return WeaponClassTypeParser.Parse(text);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}
}
