/*
 * Simulates matchmaking for a ranked endless match. On enable it draws player names and stats, and
 * in Update it reveals one more player after each random gap. Once every slot is filled, it counts
 * down from 3, starts the game and opens MatchUI with the generated players. matchStatus drives
 * Update: 0 idle, 1 revealing players, 2 counting down. Cancelling disables this object, and
 * OnEnable resets all state for the next attempt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class IOGame : MonoBehaviour {

	public GameObject matchUI;
	public Text AlreadyTimeText;
	public Text matchedText;
	public Text readyCountDown;
	public GameObject btnCancel;
	public GameObject[] players;

	/// <summary>
	/// 0 idle, 1 matching, 2 ready countdown; read by Update.
	/// </summary>
	int matchStatus = 0;
	float matchTimeTotal;
	/// <summary>
	/// lastP is the matching time elapsed so far, and nextP is when the next player appears.
	/// </summary>
	float lastP = 0;
	float nextP;
	float dist;
	int matchedNum = 1;

	float timeTemp = 0;
	int readyTime = 3;

	float alreadyTime;

	List<RobotName> robots = new List<RobotName>();
	List<PlayerData> playerDatas = new List<PlayerData>();

	void OnEnable () {
		btnCancel.SetActive(true);
		btnCancel.transform.GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.localizationData.cancel;
		readyCountDown.gameObject.SetActive(false);

		alreadyTime = 0;
		matchStatus = 0;
		lastP = 0;
		matchedNum = 1;
		readyTime = 3;
		// Total matching time is drawn between 4 and 8 seconds each time the panel opens.
		matchTimeTotal = Random.Range(4f, 8f);
		readyCountDown.text = readyTime.ToString();
		InitPlayerData();
		RefreshAlreadyTime();
		HideAllPlayers();
		Matching();
		// Status becomes 1 only after setup. Slot 0, the local player, is shown at once, which is
		// why matchedNum starts at 1.
		matchStatus = 1;
		players[0].SetActive(true);
		players[0].transform.GetChild(0).GetComponent<Text>().text = playerDatas[0].playerName;
	}

	void InitPlayerData()
	{
		robots.Clear();
		robots.AddRange(DataCtrl.Instance.robotNames);

		playerDatas.Clear();
		for (int i = 0; i < players.Length; i++)
		{
			// Each slot takes a distinct random robot name by removing it from the copy, so
			// robotNames needs at least players.Length entries. Slot 0 also uses up a name, though
			// it shows the localized "you" text.
			int j = Random.Range(0, robots.Count);
			RobotName robot = robots[j];
			robots.RemoveAt(j);

			PlayerData data;
			data.playerId = i;
			data.score = 0;
			if (i == 0)
			{
				data.playerName = DataCtrl.Instance.localizationData.you;
				data.dps = DataCtrl.Instance.GetDps(false);
				data.lifeTime = DataCtrl.Instance.commonData.matchGameTime;
				data.isMe = true;
			}
			else
			{
				data.playerName = robot.name;
				// Robot damage rate is drawn between 0.3 and 2 times the player's; with a player
				// dps of 10, a robot gets 3 to 20.
				data.dps = Random.Range(0.3f * DataCtrl.Instance.GetDps(false), 2 * DataCtrl.Instance.GetDps(false));
				// Integer Random.Range excludes the upper bound, so a robot lasts from 40 up to
				// matchGameTime + 29 seconds. The local player's lifeTime is exactly
				// matchGameTime.
				data.lifeTime = Random.Range(40, DataCtrl.Instance.commonData.matchGameTime + 30);
				data.isMe = false;
			}
			playerDatas.Add(data);
			players[i].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			players[i].SetActive(false);
		}
	}

	void RefreshAlreadyTime()
	{
		// Elapsed time is shown rounded up, so 3.2 s reads 00:04.
		AlreadyTimeText.text = "00:" + string.Format("{0:D2}", Mathf.CeilToInt(alreadyTime));
	}

	void HideAllPlayers()
	{
		matchedText.text = DataCtrl.Instance.localizationData.matching + " [" + matchedNum + "/" + players.Length + "]";
		for (int i = 0; i < players.Length; i++)
		{
			players[i].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			players[i].SetActive(false);
		}
	}

	void RefreshPlayers()
	{
		matchedText.text = DataCtrl.Instance.localizationData.matching + " [" + matchedNum + "/" + players.Length + "]";
		// matchedNum is 1-based, so the newly matched player sits in slot matchedNum - 1.
		players[matchedNum - 1].SetActive(true);
		players[matchedNum - 1].transform.GetChild(0).GetComponent<Text>().text = playerDatas[matchedNum - 1].playerName;

		// When the last slot fills, the cancel button is hidden and status 2 starts the countdown;
		// otherwise the next gap is drawn.
		if (matchedNum == players.Length)
		{
			timeTemp = 0;
			matchedText.text = DataCtrl.Instance.localizationData.readyFight;
			readyCountDown.gameObject.SetActive(true);
			btnCancel.SetActive(false);
			matchStatus = 2;
		}
		else
		{
			Matching();
		}
	}

	void RefreshReady()
	{
		readyCountDown.text = readyTime.ToString();
		if (readyTime <= 0)
		{
			matchStatus = 0;
			DataCtrl.Instance.ioMode = (int)RankMode.rank;
			DataCtrl.Instance.currentMode = (int)GameMode.endless;
			// The game is started only if MyGame is still in READY; the panel closes either way.
			if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.READY)
			{
				//游戏开始播放动画
				BulletsPool.Instance.InitBulletPool();
				UtilsCtrl.Instance.InitEnemySize();
				GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.ANIMATION);
				GameObject.Find("Canvas/StartObject").GetComponent<StartAnimEvent>().AnimOut();
				ShowMatchUI();
			}
			gameObject.SetActive(false);
		}
	}

	void Matching()
	{
		// Each gap is 0.5 to 1.5 times the average share of matchTimeTotal over players.Length - 1
		// arrivals. With 5 players and 6 s total, the average is 1.5 s and each gap falls between
		// 0.75 and 2.25 s, so the actual total can differ from matchTimeTotal.
		dist = Random.Range(0.5f * (matchTimeTotal / (players.Length - 1)), 1.5f * (matchTimeTotal / (players.Length - 1)));
		nextP = lastP + dist;
	}

	public void ShowMatchUI()
	{
		// MatchUI is initialized only when it is not already showing, so a second call leaves a
		// running scoreboard alone.
		if (!matchUI.activeInHierarchy)
		{
			matchUI.SetActive(true);
			matchUI.GetComponent<MatchUI>().Init(playerDatas);
		}
	}

	public void OnBtnCancel()
	{
		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
		matchStatus = 0;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (matchStatus == 1)
		{
			alreadyTime += Time.deltaTime;
			RefreshAlreadyTime();

			lastP += Time.deltaTime;
			if (lastP > nextP)
			{
				// lastP snaps to nextP, so the next gap is measured from the scheduled arrival
				// rather than from the overshooting frame time.
				lastP = nextP;
				matchedNum++;
				RefreshPlayers();
			}
		}
		else if (matchStatus == 2)
		{
			timeTemp += Time.deltaTime;
			// Counts whole seconds: readyTime goes 3, 2, 1, 0, and at 0 RefreshReady starts the
			// game.
			if (timeTemp >= 1)
			{
				timeTemp = 0;
				readyTime -= 1;
				RefreshReady();
			}
		}
	}
}
