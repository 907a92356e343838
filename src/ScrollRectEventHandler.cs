/*
 * Passes this object's EventSystem begin-drag and end-drag callbacks on to parameterless C# events
 * and drops the pointer data. With no subscribers, nothing happens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollRectEventHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	public event System.Action OnBeginDragEvent;
	public void OnBeginDrag(PointerEventData data)
	{
		if (OnBeginDragEvent != null) {
			OnBeginDragEvent();
		}
	}

	public event System.Action OnEndDragEvent;
	public void OnEndDrag(PointerEventData data)
	{
		if (OnEndDragEvent != null) {
			OnEndDragEvent();
		}
	}
}
