/*
 * Runs the scoreboard of the simulated ranked match. Init copies the generated players and starts
 * a countdown from matchGameTime. Every second, Update lowers the time and drops players whose
 * lifeTime has passed. It adds random score to robots, takes the local player's score from UICtrl,
 * sorts by score and redraws the rank rows. At zero time it shows the stars for the final rank and
 * opens the over panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MatchUI : MonoBehaviour {

	public Image[] ranks;
	public Text liveText;
	public Text timeText;

	float refreshTime = 0;
	int playerTotal;
	/// <summary>
	/// Seconds left in the match; Update stops ticking once this reaches 0.
	/// </summary>
	int timeTotal;
	/// <summary>
	/// Lets the countdown sound start only once per Init.
	/// </summary>
	bool isCountDown = false;

	List<PlayerData> pData = new List<PlayerData>();

	// Use this for initialization
	void Start () 
	{
		
	}
	
    public void Init(List<PlayerData> playerData)
    {
		gameObject.SetActive(true);
		refreshTime = Time.time;
		playerTotal = playerData.Count;
		timeTotal = DataCtrl.Instance.commonData.matchGameTime;
		isCountDown = false;
		pData.Clear();
		pData.AddRange(playerData);
		for (int i = 0; i < ranks.Length; i++)
		{
			ranks[i].gameObject.SetActive(true);
		}
		RefreshRank();
    }

	public void RefreshRank()
	{
		liveText.text = DataCtrl.Instance.localizationData.living + pData.Count + "/" + playerTotal;
		timeText.text = UtilsCtrl.Instance.FormatTimeNoHour(timeTotal);

		// Under ten seconds, the time text pulses to 1.3 scale and back over 0.6 s on each
		// refresh.
		if (timeTotal < 10)
		{
			Sequence sequence =  DOTween.Sequence();
			sequence.Append(timeText.transform.DOScale(Vector3.one * 1.3f, 0.3f));
			sequence.Append(timeText.transform.DOScale(Vector3.one, 0.3f));

			if (!isCountDown)
			{
				isCountDown = true;
				AudioCtrl.Instance.PlaySfx(AudioType.UICOUNTDOWN);
			}
		}

		int myPos = GetMyRank();
		DataCtrl.Instance.playerRank = myPos + 1;
		// If the local player is in the top three, rows 0–3 show places 1–4 and child 0 marks the
		// player's own row; rows with no player are hidden. Otherwise rows 0–2 show places 1–3 and
		// row 3 shows the local player's place, so ranks needs at least four rows.
		if (myPos < 3)
		{
			for (int i = 0; i < 4; i++)
			{
				if (i < pData.Count)
				{
					if (i == myPos)
					{
						ranks[i].transform.GetChild(0).gameObject.SetActive(true);
					}
					else
					{
						ranks[i].transform.GetChild(0).gameObject.SetActive(false);
					}
					ranks[i].transform.GetChild(1).GetComponent<Text>().text = (i + 1) + "-" + pData[i].playerName;
					ranks[i].transform.GetChild(2).GetComponent<Text>().text = pData[i].score + string.Empty;
				}
				else
				{
					ranks[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				ranks[i].transform.GetChild(0).gameObject.SetActive(false);
				ranks[i].transform.GetChild(1).GetComponent<Text>().text = (i + 1) + "-" + pData[i].playerName;
				ranks[i].transform.GetChild(2).GetComponent<Text>().text = pData[i].score + string.Empty;
			}
			ranks[3].transform.GetChild(0).gameObject.SetActive(false);
			// For example, myPos 5 makes row 3 read "6-" followed by the player's name.
			ranks[3].transform.GetChild(1).GetComponent<Text>().text = (myPos + 1) + "-" + pData[myPos].playerName;
			ranks[3].transform.GetChild(2).GetComponent<Text>().text = pData[myPos].score + string.Empty;
		}

		//游戏结束
		if(timeTotal == 0)
		{
			AudioCtrl.Instance.StopSfx(AudioType.UICOUNTDOWN);
			timeText.text = UtilsCtrl.Instance.GetMatchStars(DataCtrl.Instance.playerRank);
			GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().Show(OverType.OVER);
		}
	}

	void RefreshScoreAndSort()
	{
		for (int i = pData.Count - 1; i >= 0; i--)
		{
			// Elapsed time is matchGameTime - timeTotal. With matchGameTime 120 and timeTotal 70,
			// a robot with lifeTime 45 is dropped. Walking backwards keeps RemoveAt from skipping
			// entries. The local player's lifeTime equals matchGameTime, which elapsed time never
			// exceeds, so the player stays.
			if (pData[i].lifeTime < (DataCtrl.Instance.commonData.matchGameTime - timeTotal))
			{
				pData.RemoveAt(i);
			}
		}
		List<PlayerData> pDataTemp = new List<PlayerData>();
		for (int i = 0; i < pData.Count; i++)
		{
			PlayerData data;
			data.playerId = i;
			data.playerName = pData[i].playerName;
			data.dps = pData[i].dps;
			data.lifeTime = pData[i].lifeTime;
			if (pData[i].isMe)
			{
				data.score = GameObject.Find("Canvas").GetComponent<UICtrl>().GetScoreCount();
				data.lifeTime = DataCtrl.Instance.commonData.matchGameTime;
				data.isMe = true;
			}
			else
			{
				// Each second, a robot gains the floor of 0.8 to 1.2 times its dps.
				data.score = pData[i].score + Mathf.FloorToInt(Random.Range(0.8f * pData[i].dps, 1.2f * pData[i].dps));
				data.isMe = false;
			}
			pDataTemp.Add(data);
		}
		pData.Clear();
		pData.AddRange(pDataTemp);
		// Exchange sort that puts the highest score first.
		for (int i = 0; i < pData.Count; i++)
		{
			for (int j = i + 1; j < pData.Count; j++)
			{
				if (pData[i].score < pData[j].score)
				{
					PlayerData temp = pData[i];
					pData[i] = pData[j];
					pData[j] = temp;
				}
			}
		}
	}

	int GetMyRank()
	{
		for (int i = 0; i < pData.Count; i++)
		{
			if (pData[i].isMe)
			{
				return i;
			}
		}
		// Returns 0 when no entry is the local player.
		return 0;
	}

	// Update is called once per frame
	void Update () 
	{
		// One tick per frame at most, and only once at least a second has passed since the last
		// tick.
		if ((Time.time - refreshTime) >= 1 && timeTotal > 0)
		{
			refreshTime = Time.time;
			timeTotal--;
			RefreshScoreAndSort();

			RefreshRank();
		}
	}
}
