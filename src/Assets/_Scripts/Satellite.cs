/*
 * A damageable satellite that shows its life on a TextMesh. Each hit lowers its life, passes the
 * same damage on to BossCtrl.BossHurt, pulses its scale and spawns hit particles; it explodes when
 * life reaches zero. After bossConfigs[bossId].param1 seconds it starts bobbing up and down, and
 * it explodes param2 seconds after that.
 */
using DG.Tweening;
using UnityEngine;

public class Satellite : MonoBehaviour {
	public GameObject numObj;
	Vector3 currScale;
	int bossId;
	float life;
	float moveTime;
	bool isMoving;
	float moveSpeed;
	int moveDirection;

	public void Init(int id, float num) {
		this.bossId = id;
		this.life = num;
		SetNum ();
	}

	// Use this for initialization
	void Start () {
		 // Stores the resting scale used by the hit pulse and the time that the idle delay counts
		 // from.
		 this.currScale = this.transform.localScale;
		 this.isMoving = false;
		 this.moveDirection = 0;
		 this.moveSpeed = 0.05f;
		 this.moveTime = Time.time;
	}

	void SetNum() {
		// Life is rounded up, so a remaining 0.3 still shows 1 and not 0.
		numObj.GetComponent<TextMesh> ().text = UtilsCtrl.Instance.FormatNum(Mathf.CeilToInt(this.life));
	}

	public void EnemyBossHurt (float hurt, Vector3 otherPos) {
		AudioCtrl.Instance.PlaySfx (AudioType.IMPACKSTONE);
		if (GameObject.Find ("BossObject").GetComponent<BossCtrl>().IsMad()) {
			// The mad bonus ball's param1 multiplies the damage before it is applied here and
			// forwarded to the boss.
			hurt *= DataCtrl.Instance.bonusBalls [(int)BallType.mad].param1;
		}
		float showMark = hurt;
		if (GameObject.Find ("BossObject").GetComponent<BossCtrl> ().IsDouble()) {
			showMark *= 2;
		}

		GameObject.Find("Canvas").GetComponent<UICtrl>().AddScore(hurt);

		life -= hurt;
		if (life <= 0) {
			life = 0;
		}

		SetNum ();
		GameObject.Find ("BossObject").GetComponent<BossCtrl> ().BossHurt (hurt);
		// The pulse starts only when no tween is running on this transform, so rapid hits do not
		// stack scaling; the scale is first reset to the stored resting value.
		if (!DOTween.IsTweening(transform)) {
			transform.localScale = this.currScale; // clear
			var seq = DOTween.Sequence();
			seq.Append(transform.DOScale(this.currScale*1.1f, 0.02f));
			seq.Append(transform.DOScale(this.currScale, 0.02f));
			seq.Play();
		}
		// particles show
		GameObject particles = ParticlePool.Instance.GetPooledObject (otherPos, 1, 2);
		Vector3 rotation = particles.transform.eulerAngles;
		// Hit particles are rotated to the angle from this satellite to the hit point.
		rotation.z = UtilsCtrl.Instance.GetAngle (this.transform.position, otherPos);
		particles.transform.eulerAngles = rotation;
		particles.SetActive (true);
		if (life <= 0) {
			GameObject boomParticles = ParticlePool.Instance.GetPooledObject (transform.position, 0, 2);
			boomParticles.SetActive (true);
			Destroy (this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!this.isMoving) {
			if (Time.time - this.moveTime >= DataCtrl.Instance.bossConfigs [bossId].param1) {
				this.isMoving = true;
				this.moveTime = Time.time;
			}
		}
		if (this.isMoving) {
			// Once moving, the satellite explodes by itself after param2 seconds even if its life
			// remains.
			if (Time.time - this.moveTime >= DataCtrl.Instance.bossConfigs [bossId].param2) {
				GameObject boomParticles = ParticlePool.Instance.GetPooledObject (transform.position, 0, 2);
				boomParticles.SetActive (true);
				Destroy (this.gameObject);
			}
		}
		if (this.isMoving) {
			Vector3 _pos = transform.position;
			// Direction 0 moves down by 0.05 per frame until y reaches -0.4, then up until 0.5.
			// The step is per frame, so the speed depends on the frame rate.
			if (this.moveDirection == 0) {
				_pos.y -= this.moveSpeed;
				transform.position = _pos;
				if (_pos.y <= -0.4f) {
					this.moveDirection = 1;
				}
			} else {
				_pos.y += this.moveSpeed;
				transform.position = _pos;
				if (_pos.y >= 0.5f) {
					this.moveDirection = 0;
				}
			}
		}
	}
}
