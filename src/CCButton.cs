using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button that tells the popup above it of each tap, while it is enabled.
/// </summary>
public class CCButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private GameButtonID m_ButtonID;

	public GameButtonID ButtonID {
		get { return m_ButtonID; }
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		OnButtonClick ();
	}

	protected virtual void OnButtonClick ()
	{
		for (Transform parent = transform; parent != null; parent = parent.parent) {
			CCPopupView popup = parent.GetComponent<CCPopupView> ();
			if (popup != null) {
				popup.Click (this);
				return;
			}
		}
	}

	public void SetEnable (bool enable)
	{
		enabled = enable;
	}
}

public class SceneNextButton : CCButton
{
	public void Show ()
	{
		transform.localScale = Vector3.zero;
		LeanTween.scale (gameObject, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
	}
}
