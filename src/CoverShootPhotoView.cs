/*
 * Turns the current screen into a photo. TakeShoot captures the screen, shows the capture in
 * m_Photo and writes it as a PNG to the temporary cache. It then plays a pop-and-spin animation
 * that ends with the selected marker on. The cover signal is raised just around the capture, so
 * whatever CSCoverControl shows for true is in the shot. OnDisable releases the captured texture.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TabTale;

public class CoverShootPhotoView:GameView
{
	[Inject]
	public GameMainController m_MainControl{ get; set; }

	[Inject]
	public SaveImageSignal m_SavePhotoSingal{ get; set; }

	[Inject]
	public CSCoverShowSingal m_CoverShowSingal{ get; set; }



	[SerializeField]
	private CoverPhotoID m_PhotoID;

	[SerializeField]
	private GameObject m_Selected;

	[SerializeField]
	private Image m_Photo;

	private Texture2D m_ShotTexture;
	private string m_SavePath;

	public Image Photo {
		get { return m_Photo; }
	}

	public string SavePath {
		get { return m_SavePath; }
		set { m_SavePath = value; }
	}

	public CoverPhotoID PhotoID {
		get { return m_PhotoID; }
	}


	
	protected override void Start ()
	{
		base.Start ();
	
	}

	public IEnumerator TakeShoot(){
		CaptureScreenshot();
		yield return StartCoroutine (DelayMove ());
	}

	private void CaptureScreenshot ()
	{
		
		// The cover must be switched on before the capture and off after it, or the shot misses it
		// or the cover stays visible.
		m_CoverShowSingal.Dispatch(true);
		m_ShotTexture = CCLoad.GetScreenShotWithWidth (768);
		
		m_Photo.sprite = CCTool.TextureToSprite (m_ShotTexture);
		CCSound.Play (GameAudioType.Button_Photo);
		
		// 保存图片到本地
		byte[] pByte = m_ShotTexture.EncodeToPNG ();
		// The file is named "shot_<time>.png", and its path is exposed through SavePath.
		string strPath = string.Format ("{0}/shot_{1}.png", Application.temporaryCachePath, CCTool.GetTime ());
		File.WriteAllBytes (strPath, pByte);
		m_SavePath = strPath;
		pByte = null;

		m_CoverShowSingal.Dispatch(false);
	}

	private IEnumerator DelayMove(){

		m_MainControl.SetTouchEnable (false);

		// The center point is halved in whole pixels, so on odd screen sizes it is rounded down by
		// half a pixel.
		m_Photo.transform.position = GameMainController.UICamera.ScreenToWorldPoint (new Vector2 (Screen.width / 2, Screen.height / 2));
		// The photo pops from 1.5 to 2 and back over 0.6 s. Then it shrinks to 0.5 while moving to
		// local (0, 22, 0). Two 0.25 s rotations, to 180 and then 360 degrees, make one full turn
		// in that same half second.
		m_Photo.transform.localScale = Vector3.one * 1.5f;

		m_Photo.gameObject.SetActive (true);


		LeanTween.scale (m_Photo.gameObject, Vector3.one * 2f, 0.3f);
		
		yield return new WaitForSeconds (0.3f);
		
		LeanTween.scale (m_Photo.gameObject, Vector3.one * 1.5f, 0.3f);
		
		yield return new WaitForSeconds (0.3f);

		LeanTween.moveLocal(m_Photo.gameObject, new Vector3(0f,22,0f),0.5f);
		LeanTween.scale (m_Photo.gameObject, Vector3.one * 0.5f, 0.5f);
		LeanTween.rotateZ(m_Photo.gameObject, 180f, 0.25f);
		
		yield return new WaitForSeconds (0.25f);

		LeanTween.rotateZ(m_Photo.gameObject, 360f, 0.25f);
		
		yield return new WaitForSeconds (0.25f);
		
		GetComponentInChildren<ParticleSystem> ().Play ();

		m_MainControl.SetTouchEnable (true);

		SetSelectedEnable (true);

	}


	public void SetSelectedEnable (bool enable)
	{
		m_Selected.SetActive (enable);
	}

	/// <summary>
	/// Textures created at runtime are not freed with the scene, so this one is destroyed here. The
	/// sprite is cleared first so the Image does not keep pointing at it.
	/// </summary>
	protected override void OnDisable ()
	{
		base.OnDisable ();
		m_Photo.sprite = null;
		
		if (m_ShotTexture != null) {
			Destroy (m_ShotTexture);
			m_ShotTexture = null;
		}
		

	}

}
