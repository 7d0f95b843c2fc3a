/*
 * Shows the result photos, lets the player pick one, then enlarges it and offers saving it before
 * entering the Contest scene. Awake gathers child items by PhotoID, parks them off screen and
 * preselects cover 03. Start runs showAppear, which drops the photos in and reveals OK. OK runs
 * showSelectEffect, and Save writes the PNG and changes scene. Touch input is switched off for the
 * length of each animation.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using TabTale.Zenmenia;

public class CSResultPopup:CCPopupView
{
	[Inject]
	public SaveImageSignal m_SavePhotoSingal{ get; set; }

	[Inject]
	public CSRestartSingal m_RestartSingal{ get; set; }

	[Inject]
	public StagramStateModel m_StagramStateModel{ get; set; }
	
	[SerializeField]
	private Dictionary<CoverPhotoID, CSResultItem> m_PhotoViewDict;
	
	private CSResultItem m_SelectedItem;

	public GameObject m_Character;

	public GameObject mPeopleTalk;

	public SceneNextButton mBtnOk;

	public GameObject mBtnSave;

    [SerializeField]
    private GameObject m_BtnClose;

	[SerializeField]
	private Transform m_Root_Low;

	[SerializeField]
	private Transform m_Root_High;

	private string m_SaveImageName;

    [SerializeField]
    private GameObject backButton;

	protected override void Awake ()
	{
		base.Awake ();
		mPeopleTalk.transform.localScale = Vector3.zero;

		m_PhotoViewDict = new Dictionary<CoverPhotoID, CSResultItem> ();
		CSResultItem[] items = GetComponentsInChildren<CSResultItem> ();


		foreach (CSResultItem item in items) {
			item.onPhotoClick = OnPhotoClick;
			// Dictionary.Add throws on a repeated key, so every child item needs its own PhotoID.
			m_PhotoViewDict.Add (item.PhotoID, item);
			// Local y 768 starts each photo above its resting place, ready to drop in.
			CCPosition.SetLocal_Y (item.transform, 768f);
			Sprite itemSprite = GameCoverShootSceneManager.Instance.GetPhotoSprite (item.PhotoID);
			item.SetSprite (itemSprite);

			// Cover 03 starts selected and sits under m_Root_High. OnPhotoClick moves selected
			// items between the two roots.
			if (item.PhotoID == CoverPhotoID.CS_Cover_03) {
				m_SelectedItem = item;
				m_SelectedItem.SetSelected (true);
				m_SelectedItem.transform.parent = m_Root_High;
				m_SelectedItem.transform.localScale = Vector3.one;
			}
			
		}

		mBtnOk.gameObject.SetActive (false);
        mBtnSave.SetActive(false);
		m_BtnClose.SetActive(false);
	}


	protected override void Start ()
	{
		base.Start ();

        StartCoroutine(showAppear());
	}

	protected override void AddListeners ()
	{
		base.AddListeners ();

	}

	protected override void RemoveListeners ()
	{
		base.RemoveListeners ();

	}

	/// <summary>
	/// Timeline: photos 01, 02 and 03 start dropping at 0, 0.2 and 0.4 s, and the back button image
	/// appears at 0.5 s. The character slides in at 1.2 s, the talk bubble and OK at 1.4 s, and the
	/// particle at 1.6 s. This indexes covers 01 to 03, so those three items must exist.
	/// </summary>
	private IEnumerator showAppear ()
	{
		m_MainCtrl.SetTouchEnable (false);	
		
		CCAction.MoveLocalY (m_PhotoViewDict [CoverPhotoID.CS_Cover_01].gameObject, 50f, 0.8f, LeanTweenType.easeOutBack);
		
		yield return new WaitForSeconds (0.2f);
		
		CCAction.MoveLocalY (m_PhotoViewDict [CoverPhotoID.CS_Cover_02].gameObject, 100f, 0.8f, LeanTweenType.easeOutBack);
		
		yield return new WaitForSeconds (0.2f);
		
		CCAction.MoveLocalY (m_PhotoViewDict [CoverPhotoID.CS_Cover_03].gameObject, 50f, 0.8f, LeanTweenType.easeOutBack);
		
		yield return new WaitForSeconds (0.1f);

        backButton.GetComponent<Image>().enabled = true;
		
		yield return new WaitForSeconds (0.7f);
		
		m_Character.SetActive (true);
		
		LeanTween.moveLocalY (m_Character, 0f, 0.2f);
		
		yield return new WaitForSeconds (0.2f);

		LeanTween.scale (mPeopleTalk, Vector3.one, 0.2f);
		
		mBtnOk.gameObject.SetActive (true);

		mBtnOk.Show();
		
		yield return new WaitForSeconds (0.2f);

        CCLoad.LoadGameObject("particle_getfree", mBtnOk.transform, true);
	

		m_MainCtrl.SetTouchEnable (true);
		
	}

	/// <summary>
	/// Hiding OK here also locks selection, because OnPhotoClick ignores clicks while OK is
	/// inactive.
	/// </summary>
	private IEnumerator showSelectEffect(){
		m_MainCtrl.SetTouchEnable(false);

		mBtnOk.gameObject.SetActive(false);

		m_SelectedItem.SetEnable(false);


		// Unselected photos fly back up to 768, one every 0.2 s.
		foreach (KeyValuePair<CoverPhotoID, CSResultItem> keyValue in m_PhotoViewDict) {

			if(keyValue.Value != m_SelectedItem){
				LeanTween.moveLocalY(keyValue.Value.gameObject, 768f, 0.5f);
				yield return new WaitForSeconds(0.2f);
			}

		}

	

		LeanTween.moveLocalY (m_Character, -250f, 0.2f);
		
		// The chosen photo centres at y 60, grows to 1.4 and straightens, all in 0.5 s, matching
		// the wait below.
		CCAction.MoveLocal(m_SelectedItem.gameObject,new Vector3(0f,60f,0f), 0.5f, LeanTweenType.linear);
		
		CCAction.ScaleTo(m_SelectedItem.gameObject, Vector3.one * 1.4f, 0.5f, LeanTweenType.linear);
		
		CCAction.RotateTo(m_SelectedItem.gameObject, Vector3.zero, 0.5f, LeanTweenType.linear);

		CCSound.Play (GameAudioType.Gift_Open);

		yield return new WaitForSeconds(0.5f);

		m_SelectedItem.mask.SetActive(true);

		m_SelectedItem.GetComponentInChildren<ParticleSystem>().Play();

		mBtnSave.SetActive(true);
		mBtnSave.transform.localScale = Vector3.zero;
		LeanTween.scale(mBtnSave, Vector3.one, 0.2f);

		m_MainCtrl.SetTouchEnable(true);

	}
	
	/// <summary>
	/// Clicks count only while OK is visible, which is after showAppear and before OK is pressed.
	/// The old choice shrinks to 0.9 under m_Root_Low. The new one returns to scale 1 under
	/// m_Root_High.
	/// </summary>
	private void OnPhotoClick (CSResultItem item)
	{
		if (!mBtnOk.gameObject.activeSelf) {
			return;
		}

		CCAction.ScaleTo(m_SelectedItem.gameObject, Vector3.one*0.9f, 0.25f, LeanTweenType.linear);
		m_SelectedItem.SetSelected (false);
		m_SelectedItem.transform.SetParent(m_Root_Low);
		m_SelectedItem = item;
	
		CCAction.ScaleTo(m_SelectedItem.gameObject, Vector3.one, 0.3f, LeanTweenType.linear);
		m_SelectedItem.SetSelected (true);
		m_SelectedItem.transform.SetParent(m_Root_High);
	}

	protected override void OnButtonClick (CCButton button)
	{
		base.OnButtonClick (button);

		switch (button.ButtonID) {
		case (GameButtonID.CS_Result_OK):
		{
			StartCoroutine(showSelectEffect());

			break;
		}
		case GameButtonID.CS_Result_Save:
		{
			// ClosePopup runs before saving, and the save still reads m_SelectedItem.
			string savePath = GameCoverShootSceneManager.Instance.GetPhotoPath(m_SelectedItem.PhotoID);
			ClosePopup();
			SaveImageAndRecord();

			CCFlurry.Count("Contest_Cover_Shoot_Completed");
			CCFlurry.Count("Scene_Entry",
			               	"From_Other","Contest",
			               	"Session_Number",CCBehavior.SessionNumber);
			GameMainController.EnterScene(GameSceneID.Contest);

			
			break;
		}
		case GameButtonID.Go_Next:
		{	
			CCBehavior.m_SceneEnterEvent = "From_Done_Click";
			CCBehavior.m_SceneStateName="2_"+CCFlurry.SceneName(GameSceneID.Contest);
			GameMainController.EnterScene(GameSceneID.Contest);
			break;
		}
		case GameButtonID.Scene_Back:
		{
			CCBehavior.SetSceneState("From_Other",CCFlurry.SceneName(GameSceneID.Map));
			GameMainController.EnterScene(GameSceneID.Map);
			break;
		}
		case GameButtonID.CS_Result_Close:
		{     

			ClosePopup();
			m_RestartSingal.Dispatch();
			break;
		}
		}
	}

	/// <summary>
	/// Encodes the chosen item's sprite texture to PNG. Unity's EncodeToPNG needs a readable
	/// texture. The file is written to persistentDataPath as "&lt;scene&gt;_shot_&lt;time&gt;.png",
	/// and its full path is stored in GameData.CoverShoot_Path.
	/// </summary>
	protected void SaveImageAndRecord ()
	{
		byte[] pByte = m_SelectedItem.m_Image.GetComponent<Image> ().sprite.texture.EncodeToPNG ();
		
		//save png files
		string strScenName = GameData.Instance.GetCurSceneName ();
		m_SaveImageName = string.Format ("{0}_shot_{1}.png", strScenName, CCTool.RecordCurTime ());
		string strPath = Application.persistentDataPath + "/" + m_SaveImageName;
		File.WriteAllBytes (strPath, pByte);
		GameData.CoverShoot_Path = strPath;
		


	}

	public override bool OnBackButtonPress ()
	{
		CCFlurry.Count("Scene_Entry",
		               	"From_Other","Map",
		               	"Session_Number",CCBehavior.SessionNumber);
		GameMainController.EnterScene(GameSceneID.Map);
		return false;
	}

}
