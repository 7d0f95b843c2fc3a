using UnityEngine;
using TabTale;

/// <summary>
/// A popup: gets the clicks of the buttons under it, and the device's back key while it is open.
/// </summary>
public class CCPopupView : GameView
{
	[Inject]
	public GameMainController m_MainCtrl { get; set; }

	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackButtonPress ();
		}
	}

	internal void Click (CCButton button)
	{
		OnButtonClick (button);
	}

	protected virtual void OnButtonClick (CCButton button)
	{
	}

	public virtual bool OnBackButtonPress ()
	{
		ClosePopup ();
		return true;
	}

	public void ClosePopup ()
	{
		Destroy (gameObject);
	}
}
