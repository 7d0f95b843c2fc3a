/*
 * A component whose Start and Update are both empty.
 */
using UnityEngine;

public class CSCameraMoveTag:MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
