using System.Collections;
using System.Linq;
using UnityEngine;
using TabTale;

/// <summary>
/// Starts the Cover Shoot: opens the start popup, takes the three photos under the picked cover,
/// then opens the result popup; a restart takes them again.
/// </summary>
public class GameCoverShootSceneManager : GameView
{
	public static GameCoverShootSceneManager Instance;

	[Inject]
	public CCCharacterManager m_CharacterManager{ get; set; }

	[Inject]
	public CSStartSelectedSingal m_SelectedSingal{ get; set; }

	[Inject]
	public CSRestartSingal m_RestartSingal{ get; set; }

	[SerializeField]
	private CCCharacter m_Character;

	[SerializeField]
	private CSCameraControl m_CameraControl;

	[SerializeField]
	private CoverShootPhotoView[] m_PhotoViews;

	[SerializeField]
	private Transform m_PopupRoot;

	protected override void Awake ()
	{
		base.Awake ();
		Instance = this;
	}

	protected override void Start ()
	{
		base.Start ();
		m_Character.AnimationData = new CSAnimationData ();
		m_CharacterManager.MainCharacter = m_Character;
		CCLoad.LoadGameObject ("CSStartPopup", m_PopupRoot, true);
	}

	protected override void AddListeners ()
	{
		base.AddListeners ();
		m_SelectedSingal.AddListener (OnCoverSelected);
		m_RestartSingal.AddListener (TakePhotos);
	}

	protected override void RemoveListeners ()
	{
		base.RemoveListeners ();
		m_SelectedSingal.RemoveListener (OnCoverSelected);
		m_RestartSingal.RemoveListener (TakePhotos);
	}

	private void OnCoverSelected (CoverPhotoID ID)
	{
		TakePhotos ();
	}

	private void TakePhotos ()
	{
		StartCoroutine (ShootPhotos ());
	}

	/// <summary>
	/// For each frame the camera moves in and the model strikes the next pose before the shot.
	/// </summary>
	private IEnumerator ShootPhotos ()
	{
		for (int i = 0; i < m_PhotoViews.Length; i++) {
			m_CameraControl.MoveIn (i);
			m_Character.PlayNextAnimation ();
			yield return new WaitForSeconds (1.5f);
			yield return StartCoroutine (m_PhotoViews [i].TakeShoot ());
		}
		CCLoad.LoadGameObject ("CSResultPopup", m_PopupRoot, true);
	}

	public Sprite GetPhotoSprite (CoverPhotoID ID)
	{
		return GetPhotoView (ID).Photo.sprite;
	}

	public string GetPhotoPath (CoverPhotoID ID)
	{
		return GetPhotoView (ID).SavePath;
	}

	private CoverShootPhotoView GetPhotoView (CoverPhotoID ID)
	{
		return m_PhotoViews.First (view => view.PhotoID == ID);
	}
}
