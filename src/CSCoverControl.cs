/*
 * Switches the scene between a selected cover image and the normal background. It also sets which
 * sprite that cover uses. CSCoverShowSingal carries the on/off flag, and CSStartSelectedSingal
 * carries the chosen CoverPhotoID. Both listeners are attached in AddListeners and detached in
 * RemoveListeners.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using TabTale;

public class CSCoverShowSingal:Signal<bool>
{

}

public class CSCoverControl:GameView
{
	[Inject]
	public CSCoverShowSingal m_CoverShowSingal{ get; set; }

	[Inject]
	public CSStartSelectedSingal m_SelectedSingal{ get; set; }


	[SerializeField]
	private  Sprite[] m_PhotoCoverArray;

	[SerializeField]
	private GameObject m_Nomal_Bg;


	[SerializeField]
	private Image m_SelectedCover;
	protected override void AddListeners ()
	{
		base.AddListeners ();
		m_CoverShowSingal.AddListener (SetCoverEnable);
		m_SelectedSingal.AddListener (SetPhotoCover);
	}

	protected override void RemoveListeners ()
	{
		base.RemoveListeners ();
		m_CoverShowSingal.RemoveListener (SetCoverEnable);
		m_SelectedSingal.RemoveListener (SetPhotoCover);
	}

	protected override void Start ()
	{
		base.Start ();
	}

	/// <summary>
	/// The selected cover may be unassigned and is null-checked. m_Nomal_Bg is not checked and must
	/// be set. Showing the cover always hides the background, and hiding it shows the background.
	/// </summary>
	public void SetCoverEnable (bool enable)
	{
		if (m_SelectedCover != null) {
			m_SelectedCover.gameObject.SetActive (enable);
		}

		m_Nomal_Bg.SetActive (!enable);
	}

	/// <summary>
	/// CS_Cover_01 through CS_Cover_10 map to array slots 0 through 9, so m_PhotoCoverArray needs
	/// ten sprites. Any other ID leaves the sprite unchanged.
	/// </summary>
	private void SetPhotoCover (CoverPhotoID ID)
	{
		if (m_SelectedCover == null) {
			return;
		}
		switch (ID) {
		case (CoverPhotoID.CS_Cover_01):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [0];
				break;
			}
		case (CoverPhotoID.CS_Cover_02):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [1];
				break;
			}
		case (CoverPhotoID.CS_Cover_03):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [2];
				break;
			}
		case (CoverPhotoID.CS_Cover_04):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [3];
				break;
			}
		case (CoverPhotoID.CS_Cover_05):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [4];
				break;
			}
		case (CoverPhotoID.CS_Cover_06):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [5];
				break;
			}
		case (CoverPhotoID.CS_Cover_07):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [6];
				break;
			}
		case (CoverPhotoID.CS_Cover_08):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [7];
				break;
			}
		case (CoverPhotoID.CS_Cover_09):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [8];
				break;
			}
		case (CoverPhotoID.CS_Cover_10):
			{
				m_SelectedCover.sprite = m_PhotoCoverArray [9];
				break;
			}
		}

	}

}
