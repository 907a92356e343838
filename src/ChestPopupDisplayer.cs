/*
 * Shows the shared chest contents popup while the pointer is pressed on this object, and hides it
 * on release or when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChestPopupDisplayer : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public Vector3 popupOffset;
    public string chestName;
    public LootSet lootSet;
    public bool active = true;

	public void OnPointerExit (PointerEventData data)
	{
		HideChestPopup ();
	}

	public void OnPointerDown (PointerEventData data)
	{
		ShowChestPopup ();
	}

	public void OnPointerUp (PointerEventData data)
	{
		HideChestPopup ();
	}

    public void ShowChestPopup()
    {
        // Clearing active blocks only showing; hiding still runs.
        if (!active)
            return;

        Menus.Instance.chestContentsPopup.Show();
        // The popup takes this object's x and y plus the offset and keeps this object's z, so
        // popupOffset.z has no effect.
        Menus.Instance.chestContentsPopup.gameObject.transform.position = new Vector3(gameObject.transform.position.x + popupOffset.x, gameObject.transform.position.y + popupOffset.y, gameObject.transform.position.z);

        Menus.Instance.chestContentsPopup.SetContents(chestName, lootSet);
    }

	public void HideChestPopup()
	{
		Menus.Instance.chestContentsPopup.Hide();
	}
}
