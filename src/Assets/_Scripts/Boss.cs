/*
 * While the game is BOSSING, Update waits conf.cd seconds from skillTime, starts the skill chosen
 * by bossId, advances it by t = elapsed / param1 and ends it at t ≥ 1, which restarts the
 * cooldown. Each skill changes state outside the boss (enemy shields, gravity, the Emitter,
 * satellites, its own scale), and the Set* method for that id restores it. StopSkill gates each
 * Set* method, so the restore runs only once per activation.
 */
using DG.Tweening;
using UnityEngine;

public class Boss : MonoBehaviour {
	public GameObject satellite;  //分身技能的卫星预制体
	/// <summary>
	/// Indexed by bossId, so its order matches the skill ids 0 to 6 used in StartSkill and
	/// EndSkill.
	/// </summary>
	static BuffType[] buffTypes = { BuffType.PROTECT, BuffType.MOVE, BuffType.GRAVITY, BuffType.SEPARATE, BuffType.BIG, BuffType.LIMIT, BuffType.SLOW };
	int bossId;
	float posX;
	Vector3 baseScale;
	Vector3 currScale;
	float skillTime;  //冷却或技能开始的时间
	bool isSkilling;
	GameObject[] satellites = new GameObject[2];

	public void Init(int id, float x) {
		bossId = id;
		posX = x;
		// Taken only on the first Init, so a reused boss keeps the scale it started with rather
		// than one left by a skill.
		if (baseScale == Vector3.zero) {
			baseScale = transform.localScale;
		}
		currScale = baseScale;
		transform.localScale = baseScale;
		isSkilling = false;
		skillTime = Time.time;
	}

	void Update () {
		if (GameObject.Find ("ScriptsMgr").GetComponent<MyGame> ().GetStatus () != GameStatus.BOSSING) {
			return;
		}
		BossConfig conf = DataCtrl.Instance.bossConfigs [bossId];
		if (!isSkilling) {
			if (Time.time - skillTime >= conf.cd) {
				StartSkill (conf);
			}
			return;
		}
		// Skill progress: with param1 = 5, a point 2.5 seconds into the skill gives t = 0.5.
		float t = (Time.time - skillTime) / conf.param1;
		if (bossId == 0) {  //护盾期间新来的球也有护盾
			Shield (true);
		}
		if (bossId == 1) {  //左右摇摆
			Vector3 pos = transform.position;
			// Sways by param2 times half the screen width: with param2 = 0.5 and width 10, t =
			// 0.25 gives posX + 2.5; clamping t at 1 ends the sway at posX.
			pos.x = posX + Mathf.Sin (Mathf.Min (t, 1f) * Mathf.PI * 2f) * conf.param2 * UtilsCtrl.Instance.screenEdge.width / 2f;
			transform.position = pos;
		}
		if (t >= 1f) {
			EndSkill ();
		} else {
			GetBuff ().UpdateBuff (buffTypes [bossId], t);
		}
	}

	BuffObject GetBuff() {
		return GameObject.Find ("Canvas/StartObject/BuffObject").GetComponent<BuffObject> ();
	}

	Emitter GetEmitter() {
		return GameObject.Find ("Character").GetComponent<Emitter> ();
	}

	void StartSkill(BossConfig conf) {
		isSkilling = true;
		skillTime = Time.time;
		GetBuff ().CreateBuff (buffTypes [bossId]);
		switch (bossId) {
		case 0:  //护盾
			Shield (true);
			break;
		case 2:  //重力
			Physics.gravity = DataCtrl.Instance.baseGravity * conf.param2;
			break;
		case 3:  //分身
			for (int i = 0; i < 2; i++) {
				// i = 0 puts a satellite a quarter screen width left of the boss, and i = 1 puts
				// one a quarter right.
				Vector3 pos = transform.position + new Vector3 ((i * 2 - 1) * 0.25f * UtilsCtrl.Instance.screenEdge.width, 0f, 0f);
				satellites [i] = Instantiate (satellite);
				satellites [i].transform.position = pos;
				satellites [i].GetComponent<Satellite> ().Init (bossId, conf.param2 * DataCtrl.Instance.GetDps ());
				satellites [i].SetActive (true);
			}
			break;
		case 4:  //变大
			currScale = baseScale * conf.param2;
			transform.DOScale (currScale, 0.3f);
			break;
		case 5:  //限制子弹
			// Allowed bullets are floor(fire speed × param2), at least 1: fire speed 10 and param2
			// 0.3 give 3.
			GetEmitter ().SetBullets (Mathf.Max (1, Mathf.FloorToInt (DataCtrl.Instance.GetCurrFireSpeed () * conf.param2)));
			break;
		case 6:  //减速
			GetEmitter ().SetSpeedScale (conf.param2);
			break;
		}
	}

	void EndSkill() {
		switch (bossId) {
		case 0: SetShield (); break;
		case 1: SetMoved (); break;
		case 2: SetGravity (); break;
		case 3: SetSeparated (); break;
		case 4: SetScaled (); break;
		case 5: SetLimited (); break;
		case 6: SetSlowed (); break;
		}
	}

	//技能结束，冷却重新计时
	bool StopSkill() {
		// Returning false here stops a Set* call made after the skill has ended from undoing its
		// effect a second time.
		if (!isSkilling) {
			return false;
		}
		isSkilling = false;
		skillTime = Time.time;
		GetBuff ().UpdateBuff (buffTypes [bossId], 1f);
		return true;
	}

	void Shield(bool isShow) {
		foreach (GameObject e in EnemysPool.Instance.GetEnemys ()) {
			e.GetComponent<EnemyObject> ().ShowShield (isShow);
		}
	}

	public void SetShield() {
		if (StopSkill ()) {
			Shield (false);
		}
	}

	public void SetMoved() {
		if (StopSkill ()) {
			Vector3 pos = transform.position;
			pos.x = posX;
			transform.position = pos;
		}
	}

	public void SetGravity() {
		if (StopSkill ()) {
			Physics.gravity = DataCtrl.Instance.baseGravity;
		}
	}

	public void SetSeparated() {
		if (StopSkill ()) {
			for (int i = 0; i < 2; i++) {
				if (satellites [i]) {
					Destroy (satellites [i]);
				}
				satellites [i] = null;
			}
		}
	}

	public void SetScaled() {
		if (StopSkill ()) {
			currScale = baseScale;
			transform.DOScale (baseScale, 0.3f);
		}
	}

	public void SetLimited() {
		if (StopSkill ()) {
			GetEmitter ().SetBullets (DataCtrl.Instance.GetCurrFireSpeed ());
		}
	}

	public void SetSlowed() {
		if (StopSkill ()) {
			GetEmitter ().ResetSpeedScale ();
		}
	}

	public void EnemyBossHurt (float hurt, Vector3 otherPos) {
		AudioCtrl.Instance.PlaySfx (AudioType.IMPACKSTONE);
		// The hit pulse is skipped while any tween runs on the transform, so it doesn't fight the
		// scale tween of skill 4.
		if (!DOTween.IsTweening (transform)) {
			transform.localScale = currScale;
			var seq = DOTween.Sequence ();
			seq.Append (transform.DOScale (currScale * 1.05f, 0.02f));
			seq.Append (transform.DOScale (currScale, 0.02f));
			seq.Play ();
		}
		GameObject particles = ParticlePool.Instance.GetPooledObject (otherPos, 1, 2);
		Vector3 rotation = particles.transform.eulerAngles;
		rotation.z = UtilsCtrl.Instance.GetAngle (transform.position, otherPos);
		particles.transform.eulerAngles = rotation;
		particles.SetActive (true);
		GameObject.Find ("BossObject").GetComponent<BossCtrl> ().BossHurt (hurt);
	}

	public void Remove() {
		// Undoes any active skill first, then sets the base scale at once instead of waiting for
		// the tween.
		EndSkill ();
		transform.localScale = baseScale;
		gameObject.SetActive (false);
	}
}
