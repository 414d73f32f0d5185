/*
 * Drives one enemy ball that shows a remaining number, which hits subtract from, and tints normal
 * enemies by that number relative to the player's DPS. EnemyHurt applies boss or prop multipliers
 * and reports damage to MyGame and UICtrl. At zero it either splits the ball through MyGame or, at
 * size 0, pays coins, fires boss effects and respawns. Removal goes through the parent
 * EnemyObject, and Ice and ReleaseIce pause and relaunch the ball.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Globalization;

public class Enemy : MonoBehaviour
{
	public GameObject numObj;
	private EnemyData eData;
	private float currNum;
	/// <summary>
	/// Eight tints from low to high number; SetNumber picks one by splitting a DPS-based range into
	/// equal buckets.
	/// </summary>
	readonly Color[] enemyColors = { Color.green, new(0, 1f, 200 / 255f), new(0, 150 / 255f, 1f), new(1, 150 / 255f, 0), Color.blue,
		new(150 / 255f, 0, 1), new(1, 0, 200 / 255f), Color.red };
	private Vector3 scale;
	private Vector3 icedPos;
	private bool isIced;
	public void Init(EnemyData enemyData)
	{
		scale = transform.localScale;
		isIced = false;
		eData = enemyData;
		numObj.transform.position = transform.position;
		// With no travel distance, gravity starts at once; otherwise Update turns it on after the
		// ball has moved moveDis along x. EnemyObject.Remove leaves useGravity false for the next
		// spawn.
		if (eData.moveDis <= 0)
		{
			GetComponent<Rigidbody>().useGravity = true;
		}
		GetComponent<Rigidbody>().angularVelocity = eData.rSpeed;
		GetComponent<Rigidbody>().velocity = eData.hSpeed;
		SetNumber(eData.num);
	}
	private void SetNumber(float num)
	{
		currNum = num;
		int currNumInt = Mathf.CeilToInt(currNum);
		numObj.GetComponent<TextMesh>().text = UtilsCtrl.Instance.FormatNum(currNumInt);
		if (!eData.isBossEnemy && !eData.isPropEnemy && !eData.isElecEnemy)
		{
			float rate = DataCtrl.Instance.GetDps(false) 
				* float.Parse(DataCtrl.Instance.commonData.normalDpsRate, CultureInfo.InvariantCulture) / enemyColors.Length;
			// Example: DPS 100 and normalDpsRate 2 give buckets of 25, so 60 maps to index 2 and
			// anything from 175 up clamps to the last color.
			int colorIndex = Mathf.FloorToInt(currNumInt / rate);
			if (colorIndex >= enemyColors.Length)
			{
				colorIndex = enemyColors.Length - 1;
			}
			GetComponent<MeshRenderer>().material.color = enemyColors[colorIndex];
		}
	}
	public EnemyData GetEnemyData()
	{
		return eData;
	}
	void Update()
	{
		// While iced, the ball is pinned to the position stored by Ice, overriding any physics
		// motion.
		if (isIced)
		{
			transform.position = icedPos;
		}
		numObj.transform.position = transform.position;
		if (!GetComponent<Rigidbody>().useGravity)
		{
			if (Mathf.Abs(transform.position.x - eData.initPos.x) >= eData.moveDis)
			{
				GetComponent<Rigidbody>().useGravity = true;
			}
		}
	}
	public void EnemyHurt(float hurt, Vector3 otherPos)
	{
		// A shielded enemy ignores the hit entirely, with no sound or effect.
		if (transform.parent.GetComponent<EnemyObject>().IsShield())
		{
			return;
		}
		AudioCtrl.Instance.PlaySfx(AudioType.IMPACKSTONE);
		if (gameObject.tag == "ElecEnemy")
		{
			transform.parent.GetComponent<EnemyObject>().ShowElec();
		}
		// Only the first matching multiplier applies: the boss mad state first, then the endless
		// or level prop, depending on currentMode.
		if (eData.isBossEnemy && GameObject.Find("BossObject").GetComponent<BossCtrl>().IsMad())
		{
			hurt *= DataCtrl.Instance.bonusBalls[(int)BallType.mad].param1;
		}
		else if (DataCtrl.Instance.currentMode == (int)GameMode.endless 
			&& GameObject.Find("PropPool").GetComponent<PropObject>().IsMad())
		{
			hurt *= DataCtrl.Instance.endlessProps[2].parm2;
		}
		else if (DataCtrl.Instance.currentMode == (int)GameMode.level
			&& GameObject.Find("PropPool").GetComponent<PropObject>().IsMad())
		{
			hurt *= DataCtrl.Instance.stageProps[2].rate;
		}
		// The full multiplied damage is reported even if it exceeds what remains; only the stored
		// number is clamped at zero.
		currNum -= hurt;
		GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyNumKilled(hurt,false);
		if (currNum < 0)
		{
			currNum = 0;
		}
		SetNumber(currNum);
		float coinsExtra = 1;
		if (eData.isBounce)
		{
			coinsExtra = DataCtrl.Instance.bounceBalls[eData.size].reward;
		}
		float coins = hurt * coinsExtra;
		if (eData.isBossEnemy && GameObject.Find("BossObject").GetComponent<BossCtrl>().IsDouble())
		{
			coins *= 2;
		}
		else if (DataCtrl.Instance.currentMode == (int)GameMode.endless
			&& GameObject.Find("PropPool").GetComponent<PropObject>().IsDouble())
		{
			coins *= 2;
		}
		else if (DataCtrl.Instance.currentMode == (int)GameMode.level
			&& GameObject.Find("PropPool").GetComponent<PropObject>().IsDouble())
		{
			coins *= DataCtrl.Instance.stageProps[3].rate;
		}
		GameObject.Find("Canvas").GetComponent<UICtrl>().AddScore(hurt);
		// The punch only starts when no tween is running, and it resets scale first, so repeated
		// hits can't grow the ball.
		if (!transform.DOIsTweening())
		{
			transform.localScale = scale;
			Sequence seq = DOTween.Sequence();
			seq.Append(transform.DOScale(scale * 1.2f, .02f)).Append(transform.DOScale(scale, .02f));
			seq.Play();
		}
		GameObject efObj = ParticlePool.Instance.GetPooledObject(otherPos, 1, eData.size);
		Vector3 eulerAngles = efObj.transform.eulerAngles;
		// The hit particle, type 1, is rotated about z by the angle UtilsCtrl computes between the
		// enemy and the hit point.
		eulerAngles.z = UtilsCtrl.Instance.GetAngle(transform.position, otherPos);
		efObj.transform.eulerAngles = eulerAngles;
		efObj.SetActive(true);
		if (currNum <= 0)
		{
			if(eData.size==0)
			{
				AudioCtrl.Instance.PlaySfx(AudioType.BOOMS);
				ShakeCtrl.Instance.Shake(ShakeType.BG, new Vector3(-.1f, .1f, 0));
			}
			else if (eData.size == 1)
			{
				AudioCtrl.Instance.PlaySfx(AudioType.BOOMM);
				ShakeCtrl.Instance.Shake(ShakeType.BG, new Vector3(-.12f, .12f, 0));
			}
			else if (eData.size == 2)
			{
				AudioCtrl.Instance.PlaySfx(AudioType.BOOML);
				ShakeCtrl.Instance.Shake(ShakeType.BG, new Vector3(-.14f, .14f, 0));
			}
			if (!eData.isBossEnemy)
			{
				GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyKilled(false, eData.size);
			}
			DataCtrl.Instance.brokenBalls++;
			// Larger balls split through MyGame using eData.num, the starting or bounce-grown
			// number; only size 0 pays coins, vibrates and respawns.
			if (eData.size > 0)
			{
				GameObject.Find("ScriptsMgr").GetComponent<MyGame>().splitEnemy(transform.position,
					eData.num, eData.size, eData.isBossEnemy, eData.isBounce);
			}
			else
			{
				UtilsCtrl.Instance.Vibrate();
				if (!eData.isBossEnemy)
				{
					GameObject.Find("Canvas").GetComponent<UICtrl>().AddEnemyKilledAmount(false);
					GameObject.Find("ScriptsMgr").GetComponent<MyGame>().createEnemy(0, new Vector3());
				}
				else
				{
					// A destroyed boss ball triggers the effect for its enemyId, such as clearing
					// pooled enemies for bomb or freezing them for ice.
					switch (eData.enemyId)
					{
						case (int)BallType.bomb:
							ShakeCtrl.Instance.Shake(ShakeType.BG, new Vector3(-.2f, .2f, 0));
							ParticlePool.Instance.Boom();
							EnemysPool.Instance.boomClear();
							break;
						case (int)BallType.ice:
							GameObject.Find("BossObject").GetComponent<BossCtrl>().Ice();
							ParticlePool.Instance.Ice();
							EnemysPool.Instance.ice();
							break;
						case (int)BallType.mad:
							GameObject.Find("BossObject").GetComponent<BossCtrl>().Mad();
							ParticlePool.Instance.Mad();
							break;
						case (int)BallType.doubleCoins:
							GameObject.Find("BossObject").GetComponent<BossCtrl>().Double();
							ParticlePool.Instance.Double();
							break;
						default:
							break;
					}
				}
				// Coins equal the starting number. The boss double bonus applies only when that
				// number lies between lowRate and highRate times DPS: with DPS 100 and rates 1 and
				// 5, 300 doubles, but 600 falls through to the prop checks.
				float coinVal = eData.num;
				if(eData.isBossEnemy && GameObject.Find("BossObject").GetComponent<BossCtrl>().IsDouble()
					&& eData.num >= DataCtrl.Instance.bonusBalls[(int)BallType.doubleCoins].lowRate * DataCtrl.Instance.GetDps(false)
					&& eData.num <= DataCtrl.Instance.bonusBalls[(int)BallType.doubleCoins].highRate * DataCtrl.Instance.GetDps(false))
				{
					coinVal *= 2;
				}
				else if (DataCtrl.Instance.currentMode == (int)GameMode.endless
					&& GameObject.Find("PropPool").GetComponent<PropObject>().IsDouble())
				{
					coinVal *= 2;
				}
				else if (DataCtrl.Instance.currentMode == (int)GameMode.level
					&& GameObject.Find("PropPool").GetComponent<PropObject>().IsDouble())
				{
					coinVal *= DataCtrl.Instance.stageProps[3].rate;
				}
				// The roll in 0 to 1 is compared to coinsBaojiRate, so a rate of 0.1 succeeds
				// about one time in ten.
				bool isCoinsBaoji = UnityEngine.Random.Range(0f, 100f) / 100f 
					< float.Parse(DataCtrl.Instance.commonData.coinsBaojiRate, CultureInfo.InvariantCulture);
				GameObject.Find("ScriptsMgr").GetComponent<MyGame>().createCoins(
					coinVal, transform.position,isCoinsBaoji,eData.isPropEnemy || eData.isElecEnemy);
				ParticlePool.Instance.SetCoinsExtra(isCoinsBaoji);
				var ef = ParticlePool.Instance.GetPooledObject(transform.position, 2, eData.size);
				ef.SetActive(true);
				GameObject.Find("Character").GetComponent<Emitter>().AddEnergy();
			}
			Remove();
		}
	}
	void OnTriggerEnter(Collider other)
	{
	}
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag=="Ground")
		{
			if (eData.size == 0)
			{
				AudioCtrl.Instance.PlaySfx(AudioType.HITS);
				ShakeCtrl.Instance.Shake(ShakeType.FRONTPLAT, new Vector3(.05f, -.05f, 0));
			}
			else if (eData.size == 1)
			{
				AudioCtrl.Instance.PlaySfx(AudioType.HITM);
				ShakeCtrl.Instance.Shake(ShakeType.FRONTPLAT, new Vector3(.06f, -.06f, 0));
			}
			else if (eData.size == 2)
			{
				AudioCtrl.Instance.PlaySfx(AudioType.HITL);
				ShakeCtrl.Instance.Shake(ShakeType.FRONTPLAT, new Vector3(.07f, -.07f, 0));
			}
			var ef = ParticlePool.Instance.GetPooledObject(transform.position, 3, eData.size);
			Vector3 pos = ef.transform.position;
			pos.z = 0;
			ef.transform.position = pos;
			ef.SetActive(true);
			// Each ground bounce grows the number by rate and writes it back to eData.num, so a
			// later split uses the grown value. eData is a struct field, so only this Enemy's copy
			// changes.
			if (eData.isBounce && eData.bounceTimes>0)
			{
				SetNumber(currNum * (1 + DataCtrl.Instance.bounceBalls[eData.size].rate));
				eData.num = currNum;
				eData.bounceTimes -= 1;
			}
		}
	}
	/// <summary>
	/// Plays the boss (type 4) or normal (type 0) vanish particle, then lets the parent EnemyObject
	/// hide and reset this ball.
	/// </summary>
	private void Remove()
	{
		GameObject ef = null;
		if (eData.isBossEnemy)
		{
			ef = ParticlePool.Instance.GetPooledObject(transform.position, 4, eData.size);
		}
		else
		{
			ef = ParticlePool.Instance.GetPooledObject(transform.position, 0, eData.size);
		}
		ef.SetActive(true);
		gameObject.transform.parent.gameObject.GetComponent<EnemyObject>().Remove();
	}
	/// <summary>
	/// Removes without any reward, kill count or death effect, unlike a kill through EnemyHurt.
	/// </summary>
	public void CheckBoomRemove()
	{
		Remove();
	}
	public void Ice()
	{
		icedPos = transform.position;
		isIced = true;
		gameObject.GetComponent<Rigidbody>().Sleep();
	}
	public void ReleaseIce()
	{
		if (isIced)
		{
			gameObject.GetComponent<Rigidbody>().WakeUp();
			isIced = false;
			// Relaunches upward at 0.5 when at or above y 0, otherwise at -y plus 0.7 (y -2 gives
			// 2.7), keeping the original horizontal speed.
			float height = 0;
			if(transform.position.y >= 0)
			{
				height = .5f;
			}
			else
			{
				height = -transform.position.y + .7f;
			}
			GetComponent<Rigidbody>().velocity = new Vector3(eData.hSpeed.x, height, 0);
		}
	}
}
