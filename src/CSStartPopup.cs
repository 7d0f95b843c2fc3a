/*
 * Opening popup for choosing a cover. After half a second it gives each CSStartItem a distinct
 * random cover out of ten and animates the backgrounds and bottom bar in. On the first pick it
 * dispatches CSStartSelectedSingal with that CoverPhotoID, flies the other items away and closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CSStartPopup:CCPopupView
{
	[Inject]
	public CSStartSelectedSingal m_SelectedSingal { get; set; }

	[SerializeField]
	private GameObject m_CoverBG_01;

	[SerializeField]
	private GameObject m_CoverBG_02;

	[SerializeField]
	private GameObject m_CoverBG_03;

	[SerializeField]
	private GameObject m_Character;

	[SerializeField]
	private GameObject m_Talk;

	[SerializeField]
	private GameObject m_Bottom;

    [SerializeField]
    private GameObject back_Button;


	[SerializeField]
	private  Sprite[] m_PhotoCoverArray;

	private bool isSelect;

	protected override void Awake ()
	{

		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
		StartCoroutine (showAppear ());
	}

	

	private IEnumerator showAppear()
	{
		yield return new WaitForSeconds(0.5f);

        back_Button.GetComponent<Image>().enabled = true;

		m_Talk.transform.localScale = Vector3.zero;
		
		m_CoverBG_01.SetActive(true);
		m_CoverBG_02.SetActive(true);
		m_CoverBG_03.SetActive(true);

		CCPosition.SetLocal_Y(m_CoverBG_01.transform,768f);
		CCPosition.SetLocal_Y(m_CoverBG_02.transform,768f);
		CCPosition.SetLocal_Y(m_CoverBG_03.transform,768f);

		CCPosition.SetLocal_Y (m_Bottom.transform, -250);
		CSStartItem[] items = GetComponentsInChildren<CSStartItem> ();

		ArrayList al = new ArrayList ();

		foreach (CSStartItem item in items) {
			// Draws 0 to 9 and redraws until the value is unused, so the retry loop relies on
			// there being at most ten items. Each index serves as both the CoverPhotoID value and
			// the slot in m_PhotoCoverArray, so the array needs ten sprites.
			int index = UnityEngine.Random.Range (0, 10);
			while (al.Contains (index)) {
				index = UnityEngine.Random.Range (0, 10);
			}
			al.Add (index);

			item.PhotoID = (CoverPhotoID)index;

			// Each item must have a child named "Image" with an Image component.
			item.gameObject.transform.Find("Image").GetComponent<Image>().sprite = m_PhotoCoverArray[index];
		}

		foreach (CSStartItem item in items) {
				item.onPhotoClick = OnPhotoClick;
		}

		m_MainCtrl.SetTouchEnable (false);

		// Backgrounds drop in the order 01, 03, 02, at 0, 0.2 and 0.4 s. The bottom bar rises 0.8
		// s after the last one starts.
		CCAction.MoveLocalY(m_CoverBG_01, 0f, 0.8f, LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (0.2f);

		CCAction.MoveLocalY(m_CoverBG_03, 0f, 0.8f, LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (0.2f);

		CCAction.MoveLocalY(m_CoverBG_02, 0f, 0.8f, LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (0.8f);

		m_Bottom.SetActive(true);

		CCAction.MoveLocalY (m_Bottom, 0f, 0.2f, LeanTweenType.linear);
		
		yield return new WaitForSeconds (0.2f);

		CCAction.ScaleTo (m_Talk, Vector3.one, 0.2f, LeanTweenType.linear);

		yield return new WaitForSeconds (0.2f);

		m_MainCtrl.SetTouchEnable (true);
	}

	/// <summary>
	/// isSelect lets only the first pick dispatch the signal and start closing.
	/// </summary>
	private void OnPhotoClick (CSStartItem item)
	{
		if(isSelect){
			return;
		}
		isSelect = true;

		m_SelectedSingal.Dispatch( item.PhotoID);
		StartCoroutine(MyDelayClose(item));
		
	}

	/// <summary>
	/// PhotoIDs are distinct after showAppear, so comparing IDs finds the chosen item. The others
	/// fly up 0.2 s apart and are deactivated 0.3 s later. Then the bottom bar slides down before
	/// the popup closes.
	/// </summary>
	private IEnumerator MyDelayClose(CSStartItem item){
		m_MainCtrl.SetTouchEnable (false);
		CSStartItem[] items  = GetComponentsInChildren<CSStartItem>();
		foreach (CSStartItem child in items) {
			if(child.PhotoID!=item.PhotoID){
				LeanTween.moveLocalY(child.gameObject,768f,0.5f);
				yield return new WaitForSeconds(0.2f);
			}
		}

		yield return new WaitForSeconds(0.3f);

		foreach (CSStartItem child in items) {
			if(child.PhotoID!=item.PhotoID){
				child.gameObject.SetActive(false);
			}
		}
		yield return new WaitForSeconds (0.3f);

		LeanTween.moveLocalY (m_Bottom, -250, 0.2f);

		yield return new WaitForSeconds(0.2f);

		m_Bottom.SetActive(false);
        back_Button.SetActive(false);


		ClosePopup ();
		m_MainCtrl.SetTouchEnable (true);
	}

	protected override void OnButtonClick (CCButton button)
	{
		base.OnButtonClick (button);

		if (button.ButtonID == GameButtonID.Scene_Back) {
			CCBehavior.SetSceneState("From_Other",CCFlurry.SceneName(GameSceneID.Map));
			GameMainController.EnterScene(GameSceneID.Map);
		}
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
