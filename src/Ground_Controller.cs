/*
 * Deactivates gObj when this object's renderer is no longer seen by any camera.
 */
using UnityEngine;

public class Ground_Controller : MonoBehaviour 
{
	public GameObject gObj;

	void  OnBecameInvisible()
	{
		gObj.SetActive(false);
	}
}
