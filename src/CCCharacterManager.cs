using UnityEngine;
using UnityEngine.EventSystems;

public class CCCharacterManager
{
	public CCCharacter MainCharacter { get; set; }
}

/// <summary>
/// The model: plays the poses of its scene's animation data, and the touch animation when tapped.
/// </summary>
public class CCCharacter : MonoBehaviour, IPointerClickHandler
{
	public ISceneAnimationData AnimationData { get; set; }

	public void PlayNextAnimation ()
	{
		Play (AnimationData.GetNextAnimData ());
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		Play (AnimationData.GetTouchData (CharacterPart.Body));
	}

	private void Play (CCAnimationData data)
	{
		GetComponent<Animator> ().Play (data.StateName);
	}
}
