using System;
using UnityEngine;

public class Menu : MonoBehaviour
{
	public void Show()
	{
		throw new NotImplementedException();
	}

	public void Hide()
	{
		throw new NotImplementedException();
	}

	public void SetInteractable(bool interactable)
	{
		throw new NotImplementedException();
	}

	public virtual void BackClicked()
	{
		throw new NotImplementedException();
	}

	public virtual void ReturnShow(Menu menuReturnedFrom)
	{
		throw new NotImplementedException();
	}

	protected virtual void Update()
	{
		throw new NotImplementedException();
	}
}
