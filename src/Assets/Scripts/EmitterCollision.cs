/*
 * Handles the player tank's trigger contacts. Enemy hits cost life in endless mode or end the run,
 * and coins fly to the corner and are credited. Boss bullets kill outright, and props fire while
 * overlapped. Shield state is read from the Emitter on parentEmitter.
 */
using UnityEngine;
using DG.Tweening;

public class EmitterCollision : MonoBehaviour
{
    public Transform parentEmitter;

    void Start()
    {

    }

    /// <summary>
    /// Each revive spends one of reviveTimes and opens the over panel in PAUSE mode; with none
    /// left, it opens it in OVER mode.
    /// </summary>
    void Die()
    {
        if (UtilsCtrl.Instance.reviveTimes > 0)
        {
            UtilsCtrl.Instance.reviveTimes--;
            GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().Show(OverType.PAUSE);
        }
        else
        {
            GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().Show(OverType.OVER);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Contacts count only during gameplay and the boss phases; in any other status, enemy,
        // coin and boss-bullet contacts are ignored.
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.GAMING || GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.BOSSREADY || GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.BOSSCOMMING || GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.BOSSING)
        {
            if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "ElecEnemy" || other.gameObject.tag == "Satellite")
            {
                //dead
                if (!parentEmitter.GetComponent<Emitter>().GetSafeStatus())
                {
                    UtilsCtrl.Instance.Vibrate();
                    AudioCtrl.Instance.PlaySfx(AudioType.IMPACKAIR);
                    // In endless mode a hit costs the enemy's size + 1 life, e.g. size 2 costs 3.
                    // Surviving with life above 0 grants a 3-second shield; life at 0 or below, or
                    // any hit in level mode, calls Die.
                    int life = 0;
                    if (DataCtrl.Instance.currentMode == (int)GameMode.endless)
                    {
                        int hurt = other.gameObject.GetComponent<Enemy>().GetEnemyData().size + 1;
                        life = GameObject.Find("Canvas").GetComponent<UICtrl>().RefreshEndlessLife(-hurt);
                    }

                    if (DataCtrl.Instance.currentMode == (int)GameMode.endless && life > 0)
                    {
                        parentEmitter.GetComponent<Emitter>().SetSafeStatus(true);
                    }
                    else if (DataCtrl.Instance.currentMode == (int)GameMode.level || (DataCtrl.Instance.currentMode == (int)GameMode.endless && life <= 0))
                    {
                        Die();
                    }
                }
            }

            if (other.gameObject.tag == "Gold")
            {
                // Marking the coin collected before the tween keeps repeated contacts during its
                // flight from crediting it twice. It moves for 0.5 s to just past the right border
                // and 0.5 s up to the top border, then adds its coins and deactivates.
                if (!other.gameObject.GetComponent<Coin>().GetCollected())
                {
                    AudioCtrl.Instance.PlaySfx(AudioType.COINPICK);
                    other.gameObject.GetComponent<Coin>().SetCollected(true);
                    Sequence coinsSequence = DOTween.Sequence();
                    coinsSequence.Append(other.transform.DOMoveX(UtilsCtrl.Instance.screenEdge.rightBorder + 0.05f, 0.5f)).Append(other.transform.DOMoveY(UtilsCtrl.Instance.screenEdge.topBorder - 0.08f, 0.5f)).AppendCallback(() =>
                    {
                        GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoins(other.gameObject.GetComponent<Coin>().GetCoins(), true);
                        other.gameObject.SetActive(false);
                    }).Play();
                }
            }

            // Boss bullets call Die without checking the shield.
            if (other.gameObject.tag == "BossBullet")
            {
                Die();
            }
        }
    }

    /// <summary>
    /// Props trigger on every physics step of overlap, whatever the game status.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Prop")
        {
            other.gameObject.GetComponent<Prop>().DoProp();
        }
    }
}
