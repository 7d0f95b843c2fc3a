/*
 * A cover-choice button that reacts only to its first click. That click plays its child particle,
 * reports the item through onPhotoClick, plays a sound and shows the selection image.
 */
using System;
using UnityEngine;

public class CSStartItem:CCButton
{
	[SerializeField]
	private CoverPhotoID m_PhotoID;

	[SerializeField]
	private GameObject selectImage;

	private bool isClick;

	public Action<CSStartItem> onPhotoClick = delegate {
	};

	public CoverPhotoID PhotoID {
		get{ return m_PhotoID; }
		set { m_PhotoID = value; }
	}

	protected override void OnButtonClick ()
	{
		// isClick is never cleared, so every later click is ignored.
		if(isClick){
			return;
		}
		isClick = true;

		base.OnButtonClick ();
		GetComponentInChildren<ParticleSystem> ().Play ();
		onPhotoClick (this);
		CCSound.Play (GameAudioType.Button_Complete);
		selectImage.SetActive (true);
	}
}
