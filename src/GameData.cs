using UnityEngine.SceneManagement;

namespace TabTale.Zenmenia
{
	public class GameData
	{
		/// <summary>
		/// The single shared instance, built on first use of the class.
		/// </summary>
		public static readonly GameData Instance = new GameData ();
		/// <summary>
		/// Holds the saved cover photo's full path once one is saved; null before that.
		/// </summary>
		public static string CoverShoot_Path;

		/// <summary>
		/// Each name must match an animator state of the model.
		/// </summary>
		public readonly CCAnimationData CA_Basic_Pose_01 = new CCAnimationData ("Basic_Pose_01");
		public readonly CCAnimationData CA_Basic_Pose_02 = new CCAnimationData ("Basic_Pose_02");
		public readonly CCAnimationData CA_Basic_Pose_03 = new CCAnimationData ("Basic_Pose_03");
		public readonly CCAnimationData CA_Basic_Pose_04 = new CCAnimationData ("Basic_Pose_04");
		public readonly CCAnimationData CA_CS_Pose = new CCAnimationData ("CS_Pose");
		public readonly CCAnimationData CA_Touch = new CCAnimationData ("Touch");

		public string GetCurSceneName ()
		{
			return SceneManager.GetActiveScene ().name;
		}
	}

	public class StagramStateModel
	{
	}
}

/// <summary>
/// An animation of the model: the animator state it plays.
/// </summary>
public class CCAnimationData
{
	public readonly string StateName;

	public CCAnimationData (string stateName)
	{
		StateName = stateName;
	}
}

public interface ISceneAnimationData
{
	CCAnimationData GetNextAnimData ();

	CCAnimationData GetTouchData (CharacterPart part);
}
