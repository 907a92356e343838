using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a title and message popup while the object is pressed, and hides it on release or when the
/// pointer leaves; while not active nothing opens.
/// </summary>
public class MessagePopupDisplayer : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	public bool active;
	public string titleStr;
	public string messageStr;
	public GameObject popup;
	public TextMeshProUGUI titleTxt;
	public TextMeshProUGUI messageTxt;

	public void OnPointerDown(PointerEventData data)
	{
		if (!active)
		{
			return;
		}
		titleTxt.text = titleStr;
		messageTxt.text = messageStr;
		popup.SetActive(true);
	}

	public void OnPointerUp(PointerEventData data)
	{
		popup.SetActive(false);
	}

	public void OnPointerExit(PointerEventData data)
	{
		popup.SetActive(false);
	}
}
