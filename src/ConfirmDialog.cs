using System;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// The shared message dialog: Ok alone, or Yes and No. The dialog hides before it raises the
/// answer's event, so a listener may show it again.
/// </summary>
public class ConfirmDialog : Menu
{
	public TextMeshProUGUI messageTxt;
	public Button okBtn, yesBtn, noBtn;

	public event Action OkClickedEvent;
	public event Action YesClickedEvent;
	public event Action NoClickedEvent;

	private void Awake()
	{
		okBtn.onClick.AddListener(OkClicked);
		yesBtn.onClick.AddListener(YesClicked);
		noBtn.onClick.AddListener(NoClicked);
	}

	public void ShowOk(string message)
	{
		Open(message, true);
	}

	public void ShowYesNo(string message)
	{
		Open(message, false);
	}

	void Open(string message, bool ok)
	{
		Show();
		messageTxt.text = message;
		okBtn.gameObject.SetActive(ok);
		yesBtn.gameObject.SetActive(!ok);
		noBtn.gameObject.SetActive(!ok);
	}

	/// <summary>
	/// Back answers Ok on a message and No on a question.
	/// </summary>
	public override void BackClicked()
	{
		if (okBtn.gameObject.activeSelf)
		{
			OkClicked();
		}
		else
		{
			NoClicked();
		}
	}

	void OkClicked()
	{
		Hide();
		OkClickedEvent?.Invoke();
	}

	void YesClicked()
	{
		Hide();
		YesClickedEvent?.Invoke();
	}

	void NoClicked()
	{
		Hide();
		NoClickedEvent?.Invoke();
	}
}
