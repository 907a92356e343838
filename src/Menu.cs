using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the menus and dialogs. Menus.Instance keeps the shown ones in the order they opened: only
/// the top one takes input, and hiding it gives input back to the one below and calls its
/// ReturnShow.
/// </summary>
public class Menu : MonoBehaviour
{
	// Controls that SetInteractable(false) switched off, so that SetInteractable(true) switches on
	// only these and leaves controls that were already off as they are.
	List<Selectable> disabledControls = new List<Selectable>();

	public void Show()
	{
		List<Menu> shown = Menus.Instance.shown;
		if (shown.Count == 0 || shown[shown.Count - 1] != this)
		{
			shown.Remove(this);
			if (shown.Count > 0)
			{
				shown[shown.Count - 1].SetInteractable(false);
			}
			shown.Add(this);
			SetInteractable(true);
		}
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		List<Menu> shown = Menus.Instance.shown;
		int index = shown.IndexOf(this);
		if (index < 0)
		{
			return;
		}
		shown.RemoveAt(index);
		// Only the top menu hands back; one hidden from under another leaves the rest as it is.
		if (index == shown.Count && index > 0)
		{
			Menu below = shown[index - 1];
			below.SetInteractable(true);
			below.ReturnShow(this);
		}
	}

	public void SetInteractable(bool interactable)
	{
		if (interactable)
		{
			foreach (Selectable control in disabledControls)
			{
				if (control != null)
				{
					control.interactable = true;
				}
			}
			disabledControls.Clear();
		}
		else
		{
			DisableControls(transform);
		}
	}

	void DisableControls(Transform parent)
	{
		Selectable control = parent.GetComponent<Selectable>();
		if (control != null && control.interactable)
		{
			control.interactable = false;
			disabledControls.Add(control);
		}
		foreach (Transform child in parent)
		{
			DisableControls(child);
		}
	}

	public virtual void BackClicked()
	{
		Hide();
	}

	/// <summary>
	/// Called on the menu that is on top again after menuReturnedFrom hid. It stayed shown below,
	/// and its input is already back on, so most menus have nothing to do.
	/// </summary>
	public virtual void ReturnShow(Menu menuReturnedFrom)
	{
	}

	/// <summary>
	/// The device back key (Escape) works as the top menu's back button, once per press.
	/// </summary>
	protected virtual void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		Menus menus = Menus.Instance;
		if (menus.backFrame != Time.frameCount && menus.shown.Count > 0 && menus.shown[menus.shown.Count - 1] == this)
		{
			menus.backFrame = Time.frameCount;
			BackClicked();
		}
	}
}
