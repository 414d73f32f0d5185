/*
 * Runs a boss fight. Init picks the boss and its life from the current stage row in DataCtrl, and
 * StartBossing sets the game status to BOSSING. Update then spawns enemies in timed waves taken
 * from a randomly chosen boss skill. BossHurt, which Satellite also calls, lowers life and updates
 * score and UI; on death it clears the pools and buffs and moves to the next stage. Ice, Mad and
 * Double start timed buffs that Update expires.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class BossCtrl : MonoBehaviour {
	public GameObject[] bossList;
	GameObject boss;
	GameObject boss1;
	GameObject boss2;
	GameObject satellite1;
	GameObject satellite2;
	int bossId = -1;
	int skillId;
	/// <summary>
	/// Counts skill rounds: Init resets it to 1, and Update adds one each time a skill's total time
	/// runs out.
	/// </summary>
	int bossEnemyStage = 1;
	float bossLifeTotal;
	float bossLife;
	bool isBossing = false;
	/// <summary>
	/// Time.time after which Update spawns the next enemy wave.
	/// </summary>
	float nextEnemy;
	float totalTime;
	float enemyInterval;
	/// <summary>
	/// Sum of the enemy intervals spent in the current skill, compared against totalTime.
	/// </summary>
	float timeCount;
	bool isIce;
	bool isMad;
	bool isDouble;
	Vector3 bossPos = Vector3.zero;
	/// <summary>
	/// Time.time at which each buff started; Update divides the elapsed time by the buff's
	/// configured duration to get its progress.
	/// </summary>
	float iceTimeCount;
	float madTimeCount;
	float doubleTimeCount;

	public int GetBossId(){
		return bossId;
	}

	public void Init(){
		// parm1 is one-based, so parm1 = 3 selects bossList[2]. Life scales with the player's DPS,
		// e.g. parm2 10 and DPS 50 give 500.
		bossId = DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].parm1 - 1;
		bossLife = DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].parm2 * DataCtrl.Instance.GetDps();
		bossLifeTotal = bossLife;
		GameObject.Find ("Canvas").GetComponent<UICtrl> ().RefreshLife (bossLife, bossLifeTotal);

		boss = bossList [bossId];
		boss.transform.position = new Vector3(0f, 0.5f, UtilsCtrl.Instance.screenEdge.gamePosZ);
		boss.GetComponent<Boss> ().Init(bossId, boss.transform.position.x);
		boss.SetActive (true);

		bossEnemyStage = 1;
		bossPos = boss.transform.position;
	}
	// Use this for initialization
	void Start () {
	}

	public void StartBossing() {
		
		RandBossSkill ();
		isBossing = true;
		GameObject.Find ("ScriptsMgr").GetComponent<MyGame> ().setStatus (GameStatus.BOSSING);
	}

	void RandBossSkill() {
		timeCount = 0f;
		// Range(1, 100) yields 1..99 and the modulo maps it onto a skill index; with 4 skills,
		// indexes 1-3 come up 25 times each and index 0 24 times.
		skillId = Random.Range (1, 100) % DataCtrl.Instance.bossSkills.Count;
		// time is the skill's whole duration and param1 the gap between its spawns.
		totalTime = DataCtrl.Instance.bossSkills [skillId].time;
		enemyInterval = DataCtrl.Instance.bossSkills [skillId].param1;
	}

	public void BossHurt(float hurt) {
		if (!this.isBossing) {
			return;
		}
		// Mad multiplies the damage by the mad bonus ball's param1 before it reaches the score and
		// the life.
		if (isMad) {
			hurt *= DataCtrl.Instance.bonusBalls [(int)BallType.mad].param1;
		}
		float showMark = hurt;
		if (isDouble) {
			showMark *= 2;
		}
		GameObject.Find("Canvas").GetComponent<UICtrl>().AddScore(hurt);
		bossLife -= hurt;
		// Life is clamped at zero so the life bar never shows a negative value.
		if (bossLife <= 0) {
			bossLife = 0;
		}
		GameObject.Find ("Canvas").GetComponent<UICtrl> ().RefreshLife (bossLife, bossLifeTotal);

		// Death sequence: clear bullets, enemies, particles and shakes, drop the buffs, show the
		// explosion, remove the boss and move on. Setting isBossing false stops both Update and
		// later BossHurt calls.
		if (bossLife <= 0) {
			AudioCtrl.Instance.PlaySfx(AudioType.BOOMXL);
			ShakeCtrl.Instance.Shake(ShakeType.BG, new Vector3(-0.25f, 0.25f, 0), 10);
			BulletsPool.Instance.clear();
			EnemysPool.Instance.clear();
			ParticlePool.Instance.clear();
			ShakeCtrl.Instance.clear();
			ReleaseAllSkills ();

			GameObject particles = ParticlePool.Instance.GetPooledObject(boss.transform.position, 0, 2);
			particles.SetActive (true);
			boss.GetComponent<Boss> ().Remove ();
			this.isBossing = false;
			GameObject.Find ("Canvas").GetComponent<UICtrl> ().GotoNextStage ();
		}
	}

	// Update is called once per frame
	void Update () {
		if (!this.isBossing) {
			return;
		}
		// Each wave adds enemyInterval to timeCount. With an interval of 2 and a time of 10, the
		// fifth wave reaches 10; it then waits bossCommSkillTime, picks a new skill and advances
		// bossEnemyStage. That wave is spawned with the newly chosen skillId.
		if (Time.time > nextEnemy) { // interval time
			timeCount += enemyInterval;
			if (timeCount >= totalTime) {
				timeCount = 0;
				// The shared pause is stored as text and parsed with the invariant culture, so
				// "1.5" reads the same on any device locale.
				nextEnemy = Time.time + float.Parse(DataCtrl.Instance.commonData.bossCommSkillTime, CultureInfo.InvariantCulture);
				RandBossSkill();
				bossEnemyStage++;
			} else {
				nextEnemy = Time.time + enemyInterval;
			}
			// While ice is active the timing still advances but no enemies are created, so frozen
			// time uses up part of the skill.
			if (!isIce) {
				GameObject.Find ("ScriptsMgr").GetComponent<MyGame> ().createEnemy (skillId, bossPos);
			}
		}

		// buff object
		if (isIce) {
			// Progress runs from 0 at the start to just over 1 at expiry; the final call with 1.0
			// pins the bar full when the buff ends.
			GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff(BuffType.ICE, (Time.time - iceTimeCount) / DataCtrl.Instance.bonusBalls [(int)BallType.ice].time);
			if (Time.time - iceTimeCount > DataCtrl.Instance.bonusBalls[(int)BallType.ice].time) {
				isIce = false;
				// Ending ice releases the frozen enemies and the ice particles.
				EnemysPool.Instance.releaseIce();
				ParticlePool.Instance.ReleaseIce();
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff(BuffType.ICE, 1.0f);
			}
		}
		if (isMad) {
			GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff(BuffType.MAD, (Time.time - madTimeCount) / DataCtrl.Instance.bonusBalls [(int)BallType.mad].time);
			if (Time.time - madTimeCount > DataCtrl.Instance.bonusBalls[(int)BallType.mad].time) {
				isMad = false;
				ParticlePool.Instance.ReleaseMad();
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff(BuffType.MAD, 1.0f);
			}
		}
		if (isDouble) {
			GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff(BuffType.DOUBLE, (Time.time - doubleTimeCount) / DataCtrl.Instance.bonusBalls [(int)BallType.doubleCoins].time);
			if (Time.time - doubleTimeCount > DataCtrl.Instance.bonusBalls[(int)BallType.doubleCoins].time) {
				isDouble = false;
				ParticlePool.Instance.ReleaseDouble();
				GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().UpdateBuff(BuffType.DOUBLE, 1.0f);
			}
		}
	}

	public void Ice() {
		isIce = true;
		// Calling this again while ice is active restarts the timer from now rather than extending
		// it.
		this.iceTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff(BuffType.ICE);
	}

	public bool IsIce() {
		return isIce;
	}

	public void Mad() {
		isMad = true;
		this.madTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff(BuffType.MAD);
	}

	public bool IsMad() {
		return isMad;
	}

	public void Double() {
		isDouble = true;
		this.doubleTimeCount = Time.time;
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().CreateBuff(BuffType.DOUBLE);
	}

	public bool IsDouble() {
		return isDouble;
	}

	public void ReleaseAllSkills() {
		this.isIce = false;
		this.isMad = false;
		this.isDouble = false;
		// Besides clearing the three buffs, each boss id from 0 to 6 gets its own Boss reset call;
		// any other id or a missing boss skips it. The boss entry in the buff panel is hidden in
		// every case.
		if (boss && bossId == 0) {
			boss.GetComponent<Boss> ().SetShield ();
		} else if (boss && bossId == 1) {
			boss.GetComponent<Boss> ().SetMoved();
		} else if (boss && bossId == 2) {
			boss.GetComponent<Boss> ().SetGravity();
		} else if (boss && bossId == 3) {
			boss.GetComponent<Boss> ().SetSeparated();
		} else if (boss && bossId == 4) {
			boss.GetComponent<Boss> ().SetScaled();
		} else if (boss && bossId == 5) {
			boss.GetComponent<Boss> ().SetLimited();
		} else if (boss && bossId == 6) {
			boss.GetComponent<Boss> ().SetSlowed();
		}

		// hide boss buff
		GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ().HideBossBuff();
	}

	public int GetBossEnemyStage() {
		return bossEnemyStage;
	}
}
