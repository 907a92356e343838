using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class FlagPane : MonoBehaviour
{
	public Toggle selectLanguageBtn;

	// The only caller passes null as the second argument, so its type is not known.
	public void Init(SmartCultureInfo language, object unknown)
	{
		throw new NotImplementedException();
	}
}
