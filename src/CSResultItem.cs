/*
 * A result photo button that reports clicks to its owner through onPhotoClick and plays a sound.
 * It can also replace its image sprite and toggle a selected marker.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CSResultItem:CCButton
{

	[SerializeField]
	private CoverPhotoID m_PhotoID;
	public GameObject m_Image;
	/// <summary>
	/// The empty default delegate lets a click go through before any owner assigns a handler.
	/// </summary>
	public Action<CSResultItem> onPhotoClick = delegate {};

	[SerializeField]
	private GameObject m_Selected;

	public GameObject mask;

	public CoverPhotoID PhotoID {
		get { return m_PhotoID; }
	}

	public void SetSprite (Sprite _sprite)
	{
		m_Image.GetComponent<Image> ().sprite = _sprite;
	}

	protected override void OnButtonClick ()
	{
		base.OnButtonClick ();
		onPhotoClick (this);
		CCSound.Play (GameAudioType.Button_StarTouch);
	}

	public void SetSelected (bool enable)
	{
		m_Selected.SetActive (enable);
	}
}
