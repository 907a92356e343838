using UnityEngine;

public class MessagePopupDisplayer : MonoBehaviour
{
	public bool active;
	public string titleStr;
	public string messageStr;
}
