/*
 * Runs the main play loop: it reads touch input to steer the emitter and to start or pause play,
 * spawns enemy balls on a timer, splits hit balls into two smaller ones, and drops coin and prop
 * pickups. Spawn pacing rests on two counters shared with other scripts: enemyAmount, the count of
 * enemies spawned and not yet reported killed, and enemyNumAmount, the summed num of those
 * enemies. Spawning and splitting raise these counters, and SetEnemyKilled and SetEnemyNumKilled
 * lower them. gameStatus, changed by setStatus or by Update itself, decides whether touches move
 * the emitter and whether normal or boss enemies are made.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Globalization;

public class MyGame : MonoBehaviour {

	public GameObject emitter;
	public GameObject wallLeft;
	public GameObject wallRight;
	/// <summary>
	/// Full-screen image whose alpha Update raises while a pause is starting and ResetPause sets
	/// back to zero.
	/// </summary>
	public Image pauseMask;

	/// <summary>
	/// Screen-space position of this object; Update uses its z as the depth when turning a touch
	/// into a world x.
	/// </summary>
	Vector3 screenPos;
    GameStatus gameStatus = GameStatus.READY;
	/// <summary>
	/// Starts as a one-second delay; Start turns it into an absolute Time.time, and each timed
	/// spawn in Update sets it to now plus enemyInterval.
	/// </summary>
	float nextEnemy = 1f;
	/// <summary>
	/// Count of normal enemies created in GAMING, passed to GetEnemyNum for each new one; splits
	/// and boss-phase spawns do not raise it.
	/// </summary>
	int enemyTotal;
	/// <summary>
	/// Compared with GetMaxActiveLimit before every normal spawn.
	/// </summary>
	float enemyAmount;
	/// <summary>
	/// Sum of num over counted enemies, compared with GetTotalEnemyNumLimit; it is a float because
	/// num is.
	/// </summary>
	float enemyNumAmount;
	float enemyInterval;
	/// <summary>
	/// Time.time of the last normal spawn; createEnemy refuses to spawn within
	/// commonData.enemyPeriod of it once enemyNumAmount exceeds 5.
	/// </summary>
	float enemyPeriod;
	/// <summary>
	/// Flipped before each boss-phase enemy, so those enemies alternate sides; the first one gets
	/// +1.
	/// </summary>
	int bossEnemyDirection = -1;
	BossModeStatus bossMode = BossModeStatus.BOSSNULL;
	/// <summary>
	/// Time.when the finger was lifted; Update freezes time 0.3 seconds after it.
	/// </summary>
	float pauseTime;
	bool isPause = false;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		// Time.timeScale is global and Update sets it to 0 while paused, so play starts from a
		// known unfrozen state.
		ResetPause();

		AudioCtrl.Instance.PlayBgm(AudioType.BGMNORMAL);

		screenPos = Camera.main.WorldToScreenPoint (transform.position);

		// Moves both walls onto the screen edges reported by UtilsCtrl, keeping their y and z.
		Vector3 tVector3;
		tVector3 = wallLeft.transform.position;
		tVector3.x = UtilsCtrl.Instance.screenEdge.leftBorder;
		wallLeft.transform.position = tVector3;
		tVector3 = wallRight.transform.position;
		tVector3.x = UtilsCtrl.Instance.screenEdge.rightBorder;
		wallRight.transform.position = tVector3;

		// With the initial 1f, the first enemy can appear one second after the scene starts.
		nextEnemy = Time.time + nextEnemy;
		// Endless play begins at stage 0, and SetEnemyInterval reads that stage, so the reset must
		// come first.
		DataCtrl.Instance.currentEndlessStage = 0;
		SetEnemyInterval ();
	}

	/// <summary>
	/// Chooses the spawn interval by mode. Level mode parses the shared commonData string with the
	/// invariant culture, so a decimal point reads the same on any device locale. Endless mode
	/// takes the current stage's value only when that stage is normal, and otherwise keeps the
	/// previous interval.
	/// </summary>
	public void SetEnemyInterval(){
		if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
			enemyInterval = float.Parse(DataCtrl.Instance.commonData.enemyInterval, CultureInfo.InvariantCulture);
		}else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
			if (DataCtrl.Instance.endlessStages [DataCtrl.Instance.currentEndlessStage].type == (int)EndlessType.normal) {
				enemyInterval = DataCtrl.Instance.endlessStages [DataCtrl.Instance.currentEndlessStage].enemyInterval;
			}
		}
	}

	/// <summary>
	/// Forwards to the Emitter component and does nothing when no emitter is assigned; the pause
	/// and game-over paths pass false and 0.
	/// </summary>
	void MoveEmitter(bool isCanMove, float tPosX)
	{
		if (emitter) {
			//当前Emitter的位置
			emitter.GetComponent<Emitter> ().Move (isCanMove, tPosX);
		}
	}

	/// <summary>
	/// Spawns one enemy from the pool for the current status. In GAMING it makes a normal ball at a
	/// random screen edge; in BOSSING it makes a ball shaped by the boss skill skillId and placed
	/// relative to bossPos. In any other status it makes nothing.
	/// </summary>
	public void createEnemy(int skillId=0, Vector3 bossPos=new Vector3())
	{
		bool isPropEnemy = false;
		bool isElecEnemy = false;

		// If the selected tank's skill sends props or electric balls, roll 0.00 to 0.99 and make
		// this a special enemy when the roll is at most parm2. For example, parm2 0.3 passes 31 of
		// the 100 possible rolls. The roll runs in every status.
		if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == QuotaType.SENDPROP || DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == QuotaType.SENDELEC) {
			float rand = UnityEngine.Random.Range (0, 100)/ 100f;
			if (rand <= DataCtrl.Instance.carLists [DataCtrl.Instance.selectedTank].parm2) {
				isPropEnemy = DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == QuotaType.SENDPROP;
				isElecEnemy = !isPropEnemy;
			}
		}

		if (gameStatus == GameStatus.GAMING) {
			// These are extra gates beyond the checks in Update: the total-num and active limits,
			// a cooldown of commonData.enemyPeriod seconds since the last spawn once more than 5
			// numbers are out, and UICtrl.IsReachLvAmount in level mode.
			if (enemyNumAmount >= DataCtrl.Instance.GetTotalEnemyNumLimit () || enemyAmount >= DataCtrl.Instance.GetMaxActiveLimit () 
				|| ((Time.time - enemyPeriod < float.Parse(DataCtrl.Instance.commonData.enemyPeriod, CultureInfo.InvariantCulture) && enemyNumAmount > 5)
					|| (DataCtrl.Instance.currentMode == (int)GameMode.level && GameObject.Find("Canvas").GetComponent<UICtrl>().IsReachLvAmount()))) {
				return;
			}

			EnemyData enemyData = new EnemyData();
			// Range(-10, 10) on ints yields -10 to 9, and the values 0 to 9 give 1, so each side
			// has an even chance.
			int direction = UnityEngine.Random.Range (-10, 10)>=0?1:-1;
			enemyData.isBounce = UtilsCtrl.Instance.IsBounce();
			enemyData.isPropEnemy = isPropEnemy;
			enemyData.isElecEnemy = isElecEnemy;
			// The ball starts at the screen edge on the chosen side, at a height drawn from the
			// initHeight range scaled by half the screen height.
			enemyData.initPos = new Vector3 (direction * UtilsCtrl.Instance.screenEdge.width / 2f, UnityEngine.Random.Range (float.Parse(DataCtrl.Instance.commonData.initHeight[0], CultureInfo.InvariantCulture), float.Parse(DataCtrl.Instance.commonData.initHeight[1], CultureInfo.InvariantCulture)) * UtilsCtrl.Instance.screenEdge.height / 2f, UtilsCtrl.Instance.screenEdge.gamePosZ);
			enemyData.size = UtilsCtrl.Instance.GetEnemySize (isPropEnemy, isElecEnemy);
			enemyData.num = UtilsCtrl.Instance.GetEnemyNum (enemyTotal, enemyData.isBounce, enemyData.size, -1,-1, isPropEnemy, isElecEnemy);
			enemyData.moveDis = UnityEngine.Random.Range (float.Parse(DataCtrl.Instance.commonData.moveDis[0], CultureInfo.InvariantCulture), float.Parse(DataCtrl.Instance.commonData.moveDis[1], CultureInfo.InvariantCulture))* UtilsCtrl.Instance.screenEdge.width;
			enemyData.rSpeed = new Vector3 (0f, direction * UnityEngine.Random.Range(float.Parse(DataCtrl.Instance.commonData.initAngularVelocityY[0], CultureInfo.InvariantCulture), float.Parse(DataCtrl.Instance.commonData.initAngularVelocityY[1], CultureInfo.InvariantCulture)), 0f);
			// Horizontal speed points away from the spawn side, toward the centre; the spin sign
			// follows the side.
			enemyData.hSpeed = new Vector3 (-direction * float.Parse(DataCtrl.Instance.commonData.initVelocityX, CultureInfo.InvariantCulture), 0f, 0f);
			enemyData.isBossEnemy = false;
			enemyData.enemyId = -1;
			enemyData.bounceTimes = DataCtrl.Instance.bounceBalls [enemyData.size].times;
			// Count this enemy in the totals that gate later spawns.
			enemyTotal++;
			enemyAmount++;
			enemyNumAmount = enemyNumAmount + enemyData.num;
			// Prop and electric enemies report size 0 to the UI monitor.
			if (isPropEnemy || isElecEnemy) {
				GameObject.Find("Canvas").GetComponent<UICtrl>().setEnemySmallAmount(0);//道具炸弹
			} else {
				GameObject.Find("Canvas").GetComponent<UICtrl>().setEnemySmallAmount(enemyData.size);//可视化监控
			}

			enemyPeriod = Time.time;
			GameObject e = EnemysPool.Instance.GetPooledObject (enemyData.size);
			if (e != null) {
				e.GetComponent<EnemyObject> ().Init (enemyData);
				e.SetActive (true);
			}
		} else if (gameStatus == GameStatus.BOSSING) {
			
			bossEnemyDirection *= -1;

			EnemyData enemyData = new EnemyData();
			enemyData.isBounce = false;
			enemyData.isPropEnemy = isPropEnemy;
			enemyData.isElecEnemy = isElecEnemy;
			// Boss-phase enemies use a fixed travel distance of a fifth of the screen width.
			enemyData.moveDis = 0.2f * UtilsCtrl.Instance.screenEdge.width;
			enemyData.rSpeed = new Vector3 (0f, bossEnemyDirection * UnityEngine.Random.Range(float.Parse(DataCtrl.Instance.commonData.initAngularVelocityY[0], CultureInfo.InvariantCulture), float.Parse(DataCtrl.Instance.commonData.initAngularVelocityY[1], CultureInfo.InvariantCulture)), 0f);
			enemyData.hSpeed = new Vector3 (-bossEnemyDirection * float.Parse(DataCtrl.Instance.commonData.initVelocityX, CultureInfo.InvariantCulture), 0f, 0f);
			enemyData.isBossEnemy = true;
			// Boss-phase enemies never bounce and start with no bounce count.
			enemyData.bounceTimes = 0;

			// Special enemies get id 5 or 6 and a single object of size 1. They start at the
			// alternating screen edge at the boss's height and depth.
			if (isPropEnemy || isElecEnemy) {
				if (isPropEnemy) {
					enemyData.enemyId = 5;
				} else {
					enemyData.enemyId = 6;
				}
				enemyData.initPos = new Vector3 (bossEnemyDirection * UtilsCtrl.Instance.screenEdge.width / 2f, bossPos.y, bossPos.z);
				enemyData.num = UtilsCtrl.Instance.GetEnemyNum (enemyTotal, enemyData.isBounce, 0, -1, -1, isPropEnemy, isElecEnemy);
				enemyData.size = 1;//道具炸弹1只
			} else {
				bool isSwitch = false;
				enemyData.enemyId = (int)BallType.boss;

				// ratio runs from 1 to 100, so param2 acts as a percent: with param2 25, 25 of the
				// 100 rolls switch the ball.
				int ratio = UnityEngine.Random.Range (1, 101);
				if (ratio <= DataCtrl.Instance.bossSkills [skillId].param2) {
					isSwitch = true;
					// Range(1, 100) gives 1 to 99, and the modulo maps it onto a bonusBalls index;
					// for example, with 4 bonus balls a draw of 10 yields id 2.
					enemyData.enemyId = UnityEngine.Random.Range (1, 100) % DataCtrl.Instance.bonusBalls.Count;
				}

				// Skill 0 drops the ball at bossPos itself; other skills spawn it at the
				// alternating screen edge.
				if (skillId == 0) {
					enemyData.initPos = bossPos;
				}else {
					enemyData.initPos = new Vector3 (bossEnemyDirection * UtilsCtrl.Instance.screenEdge.width / 2f, bossPos.y, bossPos.z);
				}

				if (isSwitch) {
					enemyData.num = UtilsCtrl.Instance.GetEnemyNum (enemyTotal, false, 0, skillId,enemyData.enemyId, false, false);
					enemyData.size = 1;//转换球1只
				}else {
					// A kept boss ball has its num scaled by GetBossEnemyParm and gets a normal
					// size. Boss-phase spawns are not added to enemyAmount or enemyNumAmount.
					enemyData.num = UtilsCtrl.Instance.GetEnemyNum (enemyTotal, false, 0, skillId,enemyData.enemyId, false, false) * DataCtrl.Instance.GetBossEnemyParm ();
					enemyData.size = UtilsCtrl.Instance.GetEnemySize (false, false);
				}
			}

			GameObject e = EnemysPool.Instance.GetPooledObject (enemyData.size);
			if (e != null) {
				e.GetComponent<EnemyObject> ().Init (enemyData);
				e.SetActive (true);
			}
		}

	}

	/// <summary>
	/// Replaces a hit ball with two balls one size smaller, each carrying half its num rounded up,
	/// sent apart horizontally with opposite spin. Non-boss children are added to the counters only
	/// when the pool supplies an object; boss children are never counted.
	/// </summary>
	public void splitEnemy(Vector3 pos, float num, int size, bool isBossEnemy, bool isBounceBall)
	{
		EnemyData enemyData = new EnemyData();
		enemyData.isBounce = isBounceBall;
		enemyData.bounceTimes = 0;
		enemyData.isBossEnemy = isBossEnemy;
		enemyData.enemyId = (int)BallType.boss;
		enemyData.initPos = pos;
		// Ceil keeps odd values whole: num 7 gives two children of 4 each, and num 1 gives two
		// children of 1 each.
		enemyData.num = Mathf.Ceil(num / 2f);
		enemyData.size = size - 1;
		enemyData.moveDis = 0f;
		enemyData.rSpeed = new Vector3(0f, UnityEngine.Random.Range (float.Parse(DataCtrl.Instance.commonData.initAngularVelocityY[0], CultureInfo.InvariantCulture), float.Parse(DataCtrl.Instance.commonData.initAngularVelocityY[1], CultureInfo.InvariantCulture)), 0f);
		// Upward kick: a fixed 0.5 at or above y = 0, otherwise -y + 0.7, so lower balls rise
		// harder. At y = -2 the kick is 2.7.
		float hight = 0f;
		if (pos.y >= 0f) {
			hight = 0.5f;
		} else {
			hight = -pos.y + 0.7f;
		}
		enemyData.hSpeed = new Vector3 (-float.Parse(DataCtrl.Instance.commonData.initVelocityX, CultureInfo.InvariantCulture), hight, 0f);
		GameObject e = EnemysPool.Instance.GetPooledObject (enemyData.size);
		if (e != null) {
			e.GetComponent<EnemyObject> ().Init (enemyData);
			if (!isBossEnemy) {
				enemyAmount++;
				enemyNumAmount = enemyNumAmount + enemyData.num;
			}

			e.SetActive (true);
		}
		// The second child reuses the same data with its spin negated and its horizontal speed
		// mirrored to positive x.
		enemyData.rSpeed *= -1f;
		enemyData.hSpeed = new Vector3(float.Parse(DataCtrl.Instance.commonData.initVelocityX, CultureInfo.InvariantCulture), hight, 0f);
		 e = EnemysPool.Instance.GetPooledObject (enemyData.size);
		if (e != null) {
			e.GetComponent<EnemyObject> ().Init (enemyData);
			if (!isBossEnemy) {
				enemyAmount++;
				enemyNumAmount = enemyNumAmount + enemyData.num;
			}
			e.SetActive (true);
		}

	}

	/// <summary>
	/// Drops coin pickups worth the amount DataCtrl.GetCoins gives for num, scaled by
	/// coinsExtraRate when extra is set, and then may drop one prop. Five or fewer coins become one
	/// type-0 pickup each, worth 1. More coins become five pickups of types 2, 1, 1, 0 and 0, worth
	/// 40%, 20%, 20%, 10% and 10% of the total.
	/// </summary>
	public void createCoins(float num, Vector3 pos, bool extra, bool isPropEnemy=false)
	{
		float fcoins = DataCtrl.Instance.GetCoins (num);
		if (extra) {
            fcoins *= float.Parse(DataCtrl.Instance.commonData.coinsExtraRate, CultureInfo.InvariantCulture);
		}

		int coins = Mathf.CeilToInt(fcoins);
		List<int[]> coinList = new List<int[]>();

		if (coins <= 5) {
			for (int i = 0; i < coins; i++) {
				coinList.Add (new int[]{ 0, 1 });
			}
		} else {
			// Each share is rounded up on its own. For example, 12 coins give pickups worth 5, 3,
			// 3, 2 and 2, which totals 15.
			coinList.Add (new int[]{ 2, Mathf.CeilToInt(coins * 0.4f) });
			coinList.Add (new int[]{ 1, Mathf.CeilToInt(coins * 0.2f) });
			coinList.Add (new int[]{ 1, Mathf.CeilToInt(coins * 0.2f) });
			coinList.Add (new int[]{ 0, Mathf.CeilToInt(coins * 0.1f) });
			coinList.Add (new int[]{ 0, Mathf.CeilToInt(coins * 0.1f) });
		}

		for (int i = 0; i < coinList.Count; i++) {
			// Element 0 picks the CoinsPool prefab and element 1 is the value the pickup carries;
			// a null from the pool skips that pickup.
			GameObject obj = CoinsPool.Instance.GetPooledObject(coinList[i][0]);
			if (obj != null) {
				CoinData coinData;
				coinData.coin = coinList[i][1];
				coinData.initPos = pos;
				coinData.hSpeed = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(0f, 0.5f), 0f);
				coinData.rSpeed = new Vector3(0f, UnityEngine.Random.Range(5f, 15f), 0f);

				obj.GetComponent<Coin>().Init(coinData);
				obj.SetActive(true);
			}
		}

		// stageId stays -1 when no prop should drop. It becomes propId directly, except in level
		// mode, where GetLevelPropId maps it.
		int stageId = -1;
		int propId = 0;
		// A special enemy from the tank skill drops prop 4 for SENDPROP or prop 5 for SENDELEC.
		if (isPropEnemy) {
			if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == QuotaType.SENDPROP) {
				stageId = 4;
				propId = stageId;
			}else if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == QuotaType.SENDELEC) {
				stageId = 5;
				propId = stageId;
			}

		} else {
			if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
				//随机道具
				if (DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].type == 1) {
					stageId = UtilsCtrl.Instance.GetLevelProps();
					propId = UtilsCtrl.Instance.GetLevelPropId(stageId);
				}
			} else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
				stageId = UtilsCtrl.Instance.GetProps();
				propId = stageId;
			}
		}

		// Spawn a prop only when one was chosen; a negative id means none.
		if (stageId >= 0) {
			GameObject obj = PropPool.Instance.GetPooledObject(propId);
			if (obj != null) {
				PropData propData;
				propData.propId = propId;
				propData.initPos = pos;
				propData.hSpeed = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(0f, 0.5f), 0f);
				propData.rSpeed = new Vector3(0f, UnityEngine.Random.Range(5f, 15f), 0f);

				obj.GetComponent<Prop>().Init(propData);
				obj.SetActive(true);
			}

		}


	}

	/// <summary>
	/// Lowers enemyNumAmount by the num of a destroyed enemy, clamped at 0; isClear zeroes it and
	/// ignores killedNum.
	/// </summary>
	public void SetEnemyNumKilled (float killedNum, bool isClear=false)
	{
		if (isClear) {
			enemyNumAmount = 0;
			return;
		}
		enemyNumAmount -= killedNum;
		if (enemyNumAmount <= 0) {
			enemyNumAmount = 0;
		}
	}

	/// <summary>
	/// Lowers the enemy count by one, clamped at 0; isClear zeroes it. The spawn limits read this
	/// count, so if kills are not reported, spawning stops once the limit is reached.
	/// </summary>
	public void SetEnemyKilled (bool isClear=false, int enemySize=2)
	{
		if (isClear) {
			enemyAmount = 0;
		return;
		}
		enemyAmount -= 1;
		if (enemyAmount <= 0) {
			enemyAmount = 0;
		}
	}

	/// <summary>
	/// Stores the status and applies its side effects. Pause stops the emitter and freezes time,
	/// game over stops the emitter and restores time, GAMING resets the fire rate to
	/// GetCurrFireSpeed, and BOSSING marks bossMode as active. Statuses with no branch, such as
	/// ANIMATION, only change gameStatus.
	/// </summary>
	public void setStatus(GameStatus status)
	{
		gameStatus = status;

		if (gameStatus == GameStatus.GAMEPAUSE) {
            MoveEmitter(false, 0);
			Time.timeScale = 0;
		}else if (gameStatus == GameStatus.GAMEOVER) {
			MoveEmitter(false, 0);
			Time.timeScale = 1;
		}else if (gameStatus == GameStatus.GAMING) {
            emitter.GetComponent<Emitter>().SetBullets(DataCtrl.Instance.GetCurrFireSpeed());
			Time.timeScale = 1;
		}else if (gameStatus == GameStatus.BOSSREADY) {
			Time.timeScale = 1;
		}else if (gameStatus == GameStatus.BOSSING) {
			bossMode = BossModeStatus.BOSSGAMGING;
			Time.timeScale = 1;
		}
	}



	public GameStatus GetStatus()
	{
		return gameStatus;
	}

	/// <summary>
	/// UI accepts clicks only before play starts.
	/// </summary>
	public bool IsCanbeClickUI()
	{
		return (gameStatus == GameStatus.READY);
	}

	public BossModeStatus GetBossMode () {
		return bossMode;
	}

	public void SetBossMode (BossModeStatus bossModeStatus) {
		bossMode = bossModeStatus;
	}

	/// <summary>
	/// Cancels a pending or active pause: it unfreezes time and hides the mask.
	/// </summary>
	public void ResetPause()
	{
		isPause = false;
		Time.timeScale = 1;
		Color tColor = pauseMask.color;
		tColor.a = 0f;
		pauseMask.color = tColor;
	}
	// Update is called once per frame
	void Update () {
		// For 0.3 s after the finger lifts, the mask fades in by 5/255 per frame while alpha is at
		// most 150/255. At 60 fps that is about 18 frames, reaching roughly 90/255. After that,
		// time stays frozen until a touch calls ResetPause.
		if (isPause) {
			if (Time.time - pauseTime >= 0.3f) {
				Time.timeScale = 0f;
			} else {
				Color tColor = pauseMask.color;
				if (tColor.a <= 150f / 255f) {
					tColor.a += 5f / 255f;
					pauseMask.color = tColor;
				}
			}
		}


		Vector3 v3 = new Vector3(0f, 0f, 0f);
		// A held touch counts only when UtilsCtrl reports the pointer over the game area rather
		// than the UI.
		if (Input.GetMouseButton(0)&&UtilsCtrl.Instance.IsPointerOverUIObject() == TouchedType.GAME) {
			if (gameStatus == GameStatus.READY) {
				// The first touch in READY prepares the bullet pool and rolls enemy sizes, then
				// starts the intro. Neither input branch handles ANIMATION, so touches are ignored
				// until the status changes.
				BulletsPool.Instance.InitBulletPool();//在最前面初始化子弹池
				UtilsCtrl.Instance.InitEnemySize();//开始前随机重置每个球的size

				gameStatus = GameStatus.ANIMATION;
				GameObject.Find("Canvas/StartObject").GetComponent<StartAnimEvent>().AnimOut();
			} else if (gameStatus == GameStatus.GAMING || gameStatus == GameStatus.BOSSREADY || gameStatus == GameStatus.BOSSCOMMING || gameStatus == GameStatus.BOSSING) {
				// A touch during play cancels any pause and steers the emitter to the touch's
				// world x, using screenPos.z as the depth; only x of the result is used.
				ResetPause();
				v3 = Input.mousePosition;
				float screenX = Camera.main.ScreenToWorldPoint (new Vector3 (v3.x, v3.x, screenPos.z)).x;
				MoveEmitter (true, screenX);
			}
		}

		// Lifting the finger in play stops the emitter and starts the pause fade.
		if (Input.GetMouseButtonUp (0)) {
			if (gameStatus == GameStatus.GAMING || gameStatus == GameStatus.BOSSREADY || gameStatus == GameStatus.BOSSCOMMING || gameStatus == GameStatus.BOSSING) {
				MoveEmitter (false, 0);
				isPause = true;
				pauseTime = Time.time;
			}
		}

		// Timed spawning runs only in GAMING. nextEnemy advances whenever these checks pass, even
		// if createEnemy's own checks then refuse the spawn.
		if (gameStatus == GameStatus.GAMING) {
			if (enemyAmount < DataCtrl.Instance.GetMaxActiveLimit() && Time.time > nextEnemy && enemyNumAmount < DataCtrl.Instance.GetTotalEnemyNumLimit()) {
				if ((DataCtrl.Instance.currentMode == (int)GameMode.level && !GameObject.Find("Canvas").GetComponent<UICtrl>().IsReachLvAmount())
					|| DataCtrl.Instance.currentMode == (int)GameMode.endless) {
					nextEnemy = Time.time + enemyInterval;
					createEnemy(0);
				}
			}
		}
	}
}
