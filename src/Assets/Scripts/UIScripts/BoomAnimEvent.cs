/*
 * Animation event handler that hides this object's parent when called.
 */
using UnityEngine;

public class BoomAnimEvent : MonoBehaviour {

	public void OnBoomOver()
	{
		transform.parent.gameObject.SetActive(false);
	}
}
