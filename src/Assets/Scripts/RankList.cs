/*
 * Opens the leaderboard UI on the rank button, unless MyGame reports UI clicks are blocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankList : MonoBehaviour {

	void Start () {
		
	}

    public void onBntRank()
    {
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().IsCanbeClickUI() == false)
        {
            return;
        }
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        ELVOFENGameManager.Instance.ShowLeaderboardUI();
    }
}
