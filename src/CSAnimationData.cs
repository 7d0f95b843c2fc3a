/*
 * Hands out pose animations in shuffled rounds. The constructor fixes five poses read from
 * GameData. GetNextAnimData takes the head of a shuffled queue and refills the queue through
 * RandomList once it is empty. Touch requests get CA_Touch whatever part is passed.
 */
using System.Collections.Generic;
using UnityEngine;
using TabTale;
using TabTale.Zenmenia;

public class CSAnimationData : ISceneAnimationData
{

	private List<CCAnimationData> m_PoseData;
	private CCAnimationData m_LastAnimation;
	private List<CCAnimationData> m_RandomData = new List<CCAnimationData>();

	public CSAnimationData ()
	{
		Init ();
	}

	private void Init ()
	{
		GameData data = GameData.Instance;

		m_PoseData = new List<CCAnimationData> () {
			data.CA_Basic_Pose_01,
			data.CA_Basic_Pose_02,
			data.CA_Basic_Pose_03,
			data.CA_Basic_Pose_04,
			data.CA_CS_Pose
		};


	}

	public CCAnimationData GetNextAnimData ()
	{
		if (m_RandomData.Count == 0) {
			RandomList ();
		}
		CCAnimationData data = m_RandomData [0];
		m_LastAnimation = data;
		m_RandomData.Remove (data);

		return data;
	}

	public CCAnimationData GetTouchData (CharacterPart part)
	{
		return GameData.Instance.CA_Touch;
	}


	/// <summary>
	/// Shuffles every pose except the last one played, then reinserts that pose at index 1 to 3
	/// (Random.Range with ints excludes 4). Example: with four shuffled poses and index 2, the last
	/// pose lands third, so it never plays twice in a row.
	/// </summary>
	private void RandomList ()
	{
		List<CCAnimationData> pool = new List<CCAnimationData> (m_PoseData);
		if (m_LastAnimation != null) {
			pool.Remove (m_LastAnimation);
		}
		m_RandomData.Clear ();


		int count = pool.Count;

		for (int i = 0; i < count; i++) {
			CCAnimationData temp = pool.GetRandomItem ();
			m_RandomData.Add (temp);
			pool.Remove (temp);
		}

		if (m_LastAnimation != null) {
			int index = Random.Range (1, 4);
			m_RandomData.Insert (index, m_LastAnimation);
		}
	}
}
