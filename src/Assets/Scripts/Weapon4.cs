/*
 * Deals the flame's damage to enemies, bosses and satellites at most once per weapon4HurtInterval
 * while they stay in its trigger.
 */
using UnityEngine;
using DG.Tweening;
using System.Globalization;

public class Weapon4 : MonoBehaviour
{
    private float nextFireHurt;
    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // Damage is GetDps(false) times the level's damage. nextFireHurt starts at 0, so the first
        // contact hurts at once, and the timer is shared by every target.
        float dps = DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.weaponUpdates4[DataCtrl.Instance.weapon4Lv].damage;
        if (Time.time >= nextFireHurt)
        {
            nextFireHurt = Time.time + float.Parse(DataCtrl.Instance.commonData.weapon4HurtInterval, CultureInfo.InvariantCulture);

            if (other.tag == "Enemy" || other.tag == "ElecEnemy")
            {
                other.gameObject.GetComponent<Enemy>().EnemyHurt(dps, this.transform.position);
            }
            else if (other.tag == "Boss")
            {
                other.gameObject.GetComponent<Boss>().EnemyBossHurt(dps, this.transform.position);
            }
            else if (other.tag == "Satellite")
            {
                other.gameObject.GetComponent<Satellite>().EnemyBossHurt(dps, this.transform.position);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }

    void Update()
    {

    }
}
