/*
 * Tracks five timed buffs picked up from props: ice, mad, double, shield and speed. Each starter
 * method sets its flag, records Time.time and creates the buff icon through BuffObject; calling it
 * again while the buff is active restarts the timer. Every frame, Update reports each active
 * buff's elapsed fraction to BuffObject. Once the elapsed time exceeds the duration, it clears the
 * flag, releases the effect and reports 1. Durations come from endlessProps parm1 in endless mode
 * and stageProps time in level mode.
 */
using System;
using UnityEngine;

public class PropObject : MonoBehaviour {

	/// <summary>
	/// Each flag pairs with the Time.time at which its buff started.
	/// </summary>
	bool isIce = false;
	float iceTimeCount;

	bool isMad = false;
	float madTimeCount;

	bool isDouble = false;
	float doubleTimeCount;

	bool isShield = false;
	float shieldTimeCount;

	bool isSpeed = false;
	float speedTimeCount;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Ice uses endlessProps[0].parm1 as its duration in both modes. Progress is elapsed time
		// over duration; for example, 2 s into an 8 s buff gives 0.25.
		if (isIce) {
			GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.ICE, (Time.time - iceTimeCount) / DataCtrl.Instance.endlessProps [0].parm1);
			if (Time.time - iceTimeCount > DataCtrl.Instance.endlessProps [0].parm1) {
				isIce = false;
				// When ice ends, enemies and the ice particles are released.
				EnemysPool.Instance.releaseIce ();
				ParticlePool.Instance.ReleaseIce ();
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.ICE, 1f);
			}
		}

		if (isMad) {
			if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.MAD, (Time.time - madTimeCount) / DataCtrl.Instance.stageProps [2].time);
				if (Time.time - madTimeCount > DataCtrl.Instance.stageProps [2].time) {
					isMad = false;
					// Mad particles are kept if the emitter is in its own mad status.
					if (!GameObject.Find ("Character").GetComponent<Emitter> ().IsMadStatus ()) {
						ParticlePool.Instance.ReleaseMad();
					}
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.MAD, 1f);
				}
			}else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.MAD, (Time.time - madTimeCount) / DataCtrl.Instance.endlessProps [2].parm1);
				if (Time.time - madTimeCount > DataCtrl.Instance.endlessProps [2].parm1) {
					isMad = false;
					if (!GameObject.Find ("Character").GetComponent<Emitter> ().IsMadStatus ()) {
						ParticlePool.Instance.ReleaseMad();
					}
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.MAD, 1f);
				}
			}
		}

		if (isDouble) {
			// Double uses stageProps[3] in level mode and endlessProps[4] in endless mode, because
			// the two tables are indexed differently.
			if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.DOUBLE, (Time.time - doubleTimeCount) / DataCtrl.Instance.stageProps [3].time);
				if (Time.time - doubleTimeCount > DataCtrl.Instance.stageProps [3].time) {
					isDouble = false;
					ParticlePool.Instance.ReleaseDouble();
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.DOUBLE, 1f);
				}
			}else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.DOUBLE, (Time.time - doubleTimeCount) / DataCtrl.Instance.endlessProps [4].parm1);
				if (Time.time - doubleTimeCount > DataCtrl.Instance.endlessProps [4].parm1) {
					isDouble = false;
					ParticlePool.Instance.ReleaseDouble();
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.DOUBLE, 1f);
				}
			}
		}

		// Shield ends by releasing its particles; level mode uses stageProps[1] and endless mode
		// uses endlessProps[5].
		if (isShield) {
			if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.PLAYERSHIELD, (Time.time - shieldTimeCount) / DataCtrl.Instance.stageProps [1].time);
				if (Time.time - shieldTimeCount > DataCtrl.Instance.stageProps [1].time) {
					isShield = false;
					ParticlePool.Instance.ReleaseShield();
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.PLAYERSHIELD, 1f);
				}
			}else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.PLAYERSHIELD, (Time.time - shieldTimeCount) / DataCtrl.Instance.endlessProps [5].parm1);
				if (Time.time - shieldTimeCount > DataCtrl.Instance.endlessProps [5].parm1) {
					isShield = false;
					ParticlePool.Instance.ReleaseShield();
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.PLAYERSHIELD, 1f);
				}
			}
		}

		// Speed is timed only in level mode, against stageProps[0]; when it expires, the emitter
		// returns to GetCurrFireSpeed.
		if (isSpeed) {
			if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.SPEED, (Time.time - speedTimeCount) / DataCtrl.Instance.stageProps [0].time);
				if (Time.time - speedTimeCount > DataCtrl.Instance.stageProps [0].time) {
					isSpeed = false;
                    GameObject.Find("Character").GetComponent<Emitter>().SetBullets(DataCtrl.Instance.GetCurrFireSpeed());
					GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff (BuffType.SPEED, 1f);
				}
			}
		}


	}

	/// <summary>
	/// Prop.DoProp calls this for prop 0, alongside the particle and enemy-pool freeze.
	/// </summary>
	public void Ice()
	{
		isIce = true;
		iceTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff (BuffType.ICE);
	}

	public bool IsIce()
	{
		return isIce;
	}

	/// <summary>
	/// Prop.DoProp calls this for prop 2; the expiry duration depends on the mode.
	/// </summary>
	public void Mad()
	{
		isMad = true;
		madTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff (BuffType.MAD);
	}

	public bool IsMad()
	{
		return isMad;
	}

	/// <summary>
	/// Prop.DoProp calls this for prop 4.
	/// </summary>
	public void Double()
	{
		isDouble = true;
		doubleTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff (BuffType.DOUBLE);
	}

	public bool IsDouble()
	{
		return isDouble;
	}

	/// <summary>
	/// Prop.DoProp calls this for prop 5, and only when the emitter is not already safe.
	/// </summary>
	public void Shield()
	{
		isShield = true;
		shieldTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff (BuffType.PLAYERSHIELD);
	}

	public bool IsShield()
	{
		return isShield;
	}

	/// <summary>
	/// Raises the emitter's fire rate to GetPropFireSpeed immediately; Update restores it when the
	/// buff expires.
	/// </summary>
	public void Speed()
	{
		isSpeed = true;
		speedTimeCount = Time.time;
        GameObject.Find("Character").GetComponent<Emitter>().SetBullets(DataCtrl.Instance.GetPropFireSpeed());
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff (BuffType.SPEED);
	}

	public bool IsSpeed()
	{
		return isSpeed;
	}
}
