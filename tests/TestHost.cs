using System;
using System.Reflection;
using UnityEngine;

// The host's part that several test classes share: start-up as the title screen runs it, and
// objects built as a scene holds them.
public static class TestHost
{
	public static Main StartUp()
	{
		Main main = new GameObject("Main").AddComponent<Main>();
		EngineHost.Frame(0.02f);
		return Initialise(main);
	}

	// Runs start-up on main, as the title scene does, until it succeeds or fails.
	public static Main Initialise(Main main)
	{
		main.Initialise();
		for (int frame = 0; frame < 500 && !main.initialiseSucceeded.HasValue; frame++)
		{
			EngineHost.Frame(0.02f);
		}
		return main;
	}

	// Inactive until shown (so Awake waits), every empty public field of an engine type filled with
	// a child object. Menus start inactive, other children active.
	public static T Build<T>(Transform parent = null) where T : Component
	{
		return (T)Build(typeof(T), parent, false);
	}

	private static Component Build(Type type, Transform parent, bool active)
	{
		GameObject go = new GameObject(type.Name);
		go.SetActive(active);
		go.transform.SetParent(parent, false);
		Component component = type == typeof(Transform) ? go.transform : (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(component) != null || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
			{
				continue;
			}
			if (field.FieldType == typeof(GameObject))
			{
				GameObject child = new GameObject(field.Name);
				child.transform.SetParent(go.transform, false);
				field.SetValue(component, child);
			}
			else
			{
				field.SetValue(component, Build(field.FieldType, go.transform, !typeof(Menu).IsAssignableFrom(field.FieldType)));
			}
		}
		return component;
	}
}
