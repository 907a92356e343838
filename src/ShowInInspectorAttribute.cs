using System;

/// <summary>
/// Used by ScriptableObjects to know which field gets to be shown at the inspector
/// </summary>
[AttributeUsage(AttributeTargets.Field|AttributeTargets.Property)]
public class ShowInInspectorAttribute : Attribute {

}
