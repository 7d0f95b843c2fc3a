/*
 * Keeps the camera drifting in a slow looping pattern, and on MoveIn glides it to a preset
 * position and angle before drifting again at a smaller amplitude. Every frame, Update turns the
 * main character to face the camera on the horizontal plane only. m_MoveCoroutine always holds
 * whichever coroutine is running, so MoveIn can stop it before starting its own.
 */
using System.Collections;
using UnityEngine;
using TabTale;

public class CSCameraControl:GameView
{
	[Inject]
	public CCCharacterManager m_CharacterManager{ get; set; }


	[SerializeField]
	private Vector3[] m_CameraPos;

	[SerializeField]
	private Vector3[] m_CameraAngel;
	private Coroutine m_MoveCoroutine;

	[SerializeField]
	private float movescale = 0.5f;


	protected override void Start ()
	{
		base.Start ();

		m_MoveCoroutine = StartCoroutine (showCameraAni ());

	
	}

	private void Update ()
	{
		// Copying the character's height into the target keeps LookAt from tilting the character
		// up or down.
		Vector3 tempPos = transform.position;
		tempPos.y = m_CharacterManager.MainCharacter.transform.position.y;
		m_CharacterManager.MainCharacter.transform.LookAt (tempPos);
	}

	/// <summary>
	/// Each step offsets from the position at that moment by 0.3 × movescale over 5 s. With 0.5
	/// that is 0.15 units. Per loop the x signs (+ − − + + −), y signs (0 + − − + 0) and z signs
	/// sum to zero, so the camera returns to its start if every tween finishes.
	/// </summary>
	private IEnumerator showCameraAni ()
	{
		while (true) {
			LeanTween.moveX (gameObject, transform.position.x + 0.3f * movescale, 5f);
			LeanTween.moveZ (gameObject, transform.position.z + 0.3f * movescale, 5f);
			yield return new WaitForSeconds (5);

			LeanTween.moveX (gameObject, transform.position.x - 0.3f * movescale, 5f);
			LeanTween.moveY (gameObject, transform.position.y + 0.3f * movescale, 5f);
			LeanTween.moveZ (gameObject, transform.position.z - 0.3f * movescale, 5f);
			yield return new WaitForSeconds (5);
			
			LeanTween.moveX (gameObject, transform.position.x - 0.3f * movescale, 5f);
			LeanTween.moveY (gameObject, transform.position.y - 0.3f * movescale, 5f);
			LeanTween.moveZ (gameObject, transform.position.z - 0.3f * movescale, 5f);
			yield return new WaitForSeconds (5);
			
			LeanTween.moveX (gameObject, transform.position.x + 0.3f * movescale, 5f);
			LeanTween.moveY (gameObject, transform.position.y - 0.3f * movescale, 5f);
			LeanTween.moveZ (gameObject, transform.position.z + 0.3f * movescale, 5f);
			yield return new WaitForSeconds (5);

			LeanTween.moveX (gameObject, transform.position.x + 0.3f * movescale, 5f);
			LeanTween.moveY (gameObject, transform.position.y + 0.3f * movescale, 5f);
			LeanTween.moveZ (gameObject, transform.position.z + 0.3f * movescale, 5f);
			yield return new WaitForSeconds (5);
			
			LeanTween.moveX (gameObject, transform.position.x - 0.3f * movescale, 5f);
			LeanTween.moveZ (gameObject, transform.position.z - 0.3f * movescale, 5f);
			yield return new WaitForSeconds (5);
		}
	}


	public void MoveIn (int index)
	{
		if (m_MoveCoroutine != null) {
			StopCoroutine (m_MoveCoroutine);
			m_MoveCoroutine = null;
		}
		m_MoveCoroutine = StartCoroutine (MoveInAction (index));
	}

	/// <summary>
	/// Index 0 drifts at 0.5 and any other index at 0.25. Index 1 takes 1.2 s instead of 0.8 s. The
	/// index must be valid for both m_CameraPos and m_CameraAngel.
	/// </summary>
	private IEnumerator MoveInAction (int index)
	{
		if (index == 0) {
			movescale = 0.5f;
		} else {
			movescale = 0.25f;
		}

		
		float time = 0.8f;
		if (index == 1)
		{
			time += 0.4f;
		}
		CCAction.Stop (gameObject);
		CCAction.MoveLocal (gameObject, m_CameraPos [index], time, LeanTweenType.easeInOutSine);
		CCAction.RotateTo (gameObject, m_CameraAngel [index], time, LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		// Overwrites the field that held this coroutine, so MoveIn later stops the drift.
		m_MoveCoroutine = StartCoroutine (showCameraAni ());
	}
}
