/*
 * Moves a pooled projectile up and sideways toward a target x each frame and hides it high on
 * screen. On trigger contact it computes damage from DataCtrl settings and passes it to the Enemy,
 * Boss or Satellite it hit. Init must run before the first Update.
 */
using UnityEngine;
using System.Globalization;

public class Bullet : MonoBehaviour
{
	private float speed;
	private float speedX;
	private float targetPosX;
	private float nextLightHurt;
	private Vector3 orignScale;
	float moveXtime=3f;
	void Start()
	{
		// Vertical step per Update, not scaled by deltaTime; parsing with invariant culture keeps
		// a dot decimal valid under any locale.
		speed = float.Parse(DataCtrl.Instance.commonData.bulletSpeed, CultureInfo.InvariantCulture);
	}
	public void Init(float tPosX, Vector3 initPos, float scale)
	{
		orignScale = transform.localScale;
		transform.position = initPos;
		targetPosX = tPosX;
		// Lateral step per frame, so x reaches the target in moveXtime updates: going from 0 to
		// 1.5 gives 0.5 per frame, arriving on the third.
		speedX = Mathf.Abs((tPosX - initPos.x) / moveXtime);
	}
	void Update()
	{
		// Bullets on layer 22 never move or expire here.
		if (gameObject.layer == 22)
		{
			return;
		}
		Vector3 pos = transform.position;
		pos.y += speed;
		transform.position = pos;
		if (transform.position.x < targetPosX)
		{
			pos.x += speedX;
			if (pos.x > targetPosX)
			{
				pos.x = targetPosX;
			}
			transform.position = pos;
		}
		else if (transform.position.x > targetPosX)
		{
			pos.x -= speedX;
			if (pos.x < targetPosX)
			{
				pos.x = targetPosX;
			}
			transform.position = pos;
		}
		if (pos.y >= UtilsCtrl.Instance.screenEdge.height / 1.8f)
		{
			transform.localScale = orignScale;
			gameObject.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider other)
	{
		float hurt = DataCtrl.Instance.firePowers[DataCtrl.Instance.firePowerLv].power;
		if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 50
			&& GameObject.Find("Character").GetComponent<Emitter>().IsMadStatus())
		{
			hurt *= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm3;
		}
		if (gameObject.layer == 21)
		{
			hurt *= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm2;
		}
		else if (gameObject.layer == 22 && Time.time >= nextLightHurt)
		{
			// Layer 22 deals damage at most once per parm8 seconds. The damage is replaced, not
			// multiplied, so the mad bonus above is dropped; hits between ticks are ignored.
			nextLightHurt = Time.time + DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm8;
			hurt = DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm2;
		}
		else if (gameObject.layer == 22)
		{
			return;
		}
		if (other.tag == "Enemy" || other.tag == "ElecEnemy")
		{
			other.gameObject.GetComponent<Enemy>().EnemyHurt(hurt,transform.position);
		}
		else if (other.tag=="Boss")
		{
			other.gameObject.GetComponent<Boss>().EnemyBossHurt(hurt, transform.position);
		}
		else if(other.tag=="Satellite")
		{
			other.gameObject.GetComponent<Satellite>().EnemyBossHurt(hurt, transform.position);
		}
		// Bullets not on layer 22 are recycled on any trigger contact, enemy or not.
		if (gameObject.layer!=22)
		{
			transform.localScale = orignScale;
			gameObject.SetActive(false);
		}
	}
}
