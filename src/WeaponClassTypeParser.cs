/*
 * Maps weapon class text, either short codes or long names in any case, to WeaponClassType through
 * a static dictionary built on first use. It also turns an enum value back into localized display
 * text.
 */
using System;
using UnityEngine;

public class WeaponClassTypeParser {

	static System.Collections.Generic.Dictionary<string, WeaponClassType> map = null;
	
	public static WeaponClassType Parse(string type){

		type = type.ToLower();

		// The table is filled on the first call and reused by every later call.
		if(map ==null){
			map = new System.Collections.Generic.Dictionary<string, WeaponClassType>();
			map["1hs"] = WeaponClassType.OneHandedSlashing;
			map["1h slashing"] = WeaponClassType.OneHandedSlashing;
			map["2hs"] = WeaponClassType.TwoHandedSlashing;
			map["2h slashing"] = WeaponClassType.TwoHandedSlashing;
			map["1hc"] = WeaponClassType.OneHandedHacking;
			map["1h hacking"] = WeaponClassType.OneHandedHacking;
			map["2hc"] = WeaponClassType.TwoHandedHacking;
			map["2h hacking"] = WeaponClassType.TwoHandedHacking;
			map["1hp"] = WeaponClassType.OneHandedStabbing;
			map["1h stabbing"] = WeaponClassType.OneHandedStabbing;
			map["2hp"] = WeaponClassType.TwoHandedStabbing;
			map["2h stabbing"] = WeaponClassType.TwoHandedStabbing;
			
			map["bow"] = WeaponClassType.Bow;
			map["wand"] = WeaponClassType.Wand;
			map["staff"] = WeaponClassType.Staff;
			map["fist"] = WeaponClassType.Fist;
		}
		
		if(map.ContainsKey(type))
			return map[type];
			
		// Unknown text logs an error and falls back to OneHandedSlashing instead of throwing.
		Debug.LogError("Invalid weapon class type: " + type);
		return WeaponClassType.OneHandedSlashing;
	}

	public static string ToString(WeaponClassType wct) {
		// The localization key is built from the enum name, e.g. Bow looks up
		// "Enum.WeaponClassType.Bow".
		return Localization.Instance.GetText("Enum.WeaponClassType." + wct.ToString());
	}
}
