/*
 * Subclasses InputField without adding members, which gives it a distinct component type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubmitInputField : InputField {
}
