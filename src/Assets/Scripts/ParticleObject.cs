using UnityEngine;

public class ParticleObject : MonoBehaviour {
	public GameObject particleParent;
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<ParticleSystem> ().isStopped) {
			// Hides the finished effect's parent; particleParent must be assigned in the
			// Inspector.
			particleParent.SetActive (false);
		}
	}
}
