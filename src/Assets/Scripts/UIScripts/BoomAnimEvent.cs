using UnityEngine;

public class BoomAnimEvent : MonoBehaviour {

	public BoomAnimEvent()
    {

    }

	public void OnBoomOver()
	{
		transform.parent.gameObject.SetActive(false);
	}
}
