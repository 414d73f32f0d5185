/*
 * A dropped prop pickup. Init, called by MyGame.createCoins before activation, places it and sets
 * its rigidbody velocity. Update hides it once commonData.coinsStayTime seconds have passed since
 * Init, and DoProp applies the effect chosen by propId and then hides it. Timed effects are passed
 * to the PropObject component on the PropPool object.
 */
using System;
using UnityEngine;
using System.Globalization;

public class Prop : MonoBehaviour {
	float time;
	PropData propData;

	// Use this for initialization
	public void Init(PropData pData)
	{
		propData = pData;
		time = Time.time;
		transform.position = pData.initPos;
		GetComponent<Rigidbody>().velocity = pData.hSpeed;
	}


	// Update is called once per frame
	void Update () {
		// Lifetime counts from Init, so a pooled prop gets a fresh timer each time it is reused.
		if (Time.time - time > float.Parse(DataCtrl.Instance.commonData.coinsStayTime, CultureInfo.InvariantCulture)) {
			gameObject.SetActive (false);
		}
	}

	public void DoProp()
	{
		if (propData.propId == 0) {//冰冻
			GameObject.Find("PropPool").GetComponent<PropObject>().Ice();
			ParticlePool.Instance.Ice();
			EnemysPool.Instance.ice();
		}
		if (propData.propId == 1) {//炸弹
			ShakeCtrl.Instance.Shake (ShakeType.BG, new Vector3 (-0.2f, 0.2f, 0f), 10);
			ParticlePool.Instance.Boom();
			EnemysPool.Instance.boomClear();
		}
		if (propData.propId == 2) {//附体
			GameObject.Find("PropPool").GetComponent<PropObject>().Mad();
            ParticlePool.Instance.Mad();
		}
		if (propData.propId == 3) {//生命
			GameObject.Find("Canvas").GetComponent<UICtrl>().RefreshEndlessLife(Mathf.CeilToInt(DataCtrl.Instance.endlessProps[3].parm1));
		}
		if (propData.propId == 4) {//金币翻倍
			GameObject.Find("PropPool").GetComponent<PropObject>().Double();
			ParticlePool.Instance.Double();
		}
		if (propData.propId == 5) {//保护
			// Shield applies only when the emitter is not already safe, so a second shield pickup
			// does not restart the shield timer.
			if (!GameObject.Find("Character").GetComponent<Emitter>().GetSafeStatus()) {
				GameObject.Find ("PropPool").GetComponent<PropObject> ().Shield ();
				GameObject.Find("Character").GetComponent<Emitter>().SetSafeStatus(true, true);
			}
		}
		if (propData.propId == 6) {//速射
			GameObject.Find("PropPool").GetComponent<PropObject>().Speed();
		}
		// Every id, including ones with no branch, ends by hiding the pickup.
		gameObject.SetActive (false);
	}
}
