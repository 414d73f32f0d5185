/*
 * Moves a pooled projectile for weapons 0 and 1 and applies its damage on the first trigger
 * contact. Emitter takes it from pool 2, calls Init, then activates it. It deactivates itself on a
 * hit or once past the top of the screen.
 */
using UnityEngine;
using DG.Tweening;
using System.Globalization;

public class Weapon1 : MonoBehaviour
{
    /// <summary>
    /// Distance per frame; Start reads it only once, on the object's first activation, from the
    /// config of the weapon selected at that time.
    /// </summary>
    private float speed;
    private Vector3 scale;
    private int direction = -1;

    void Start()
    {
        if (DataCtrl.Instance.selectedWeapon == 0)
        {
            speed = float.Parse(DataCtrl.Instance.commonData.weapon1MoveSpeed, CultureInfo.InvariantCulture);
        }
        else if (DataCtrl.Instance.selectedWeapon == 1)
        {
            speed = float.Parse(DataCtrl.Instance.commonData.bulletSpeed, CultureInfo.InvariantCulture);
        }

    }

    public void Init(Vector3 pos, int d = -1)
    {
        // The current scale is saved before weapon 0 enlarges it by its range, and every
        // deactivation path restores it, so reuse from the pool does not grow the projectile each
        // time.
        scale = this.transform.localScale;
        if (DataCtrl.Instance.selectedWeapon == 0)
        {
            this.transform.localScale = scale * DataCtrl.Instance.weaponUpdates1[DataCtrl.Instance.weapon1Lv].range;
        }
        this.transform.position = pos;
        direction = d;
    }

    void Update()
    {
        Vector3 pos = this.transform.position;
        Vector3 rotation = this.transform.eulerAngles;
        if (DataCtrl.Instance.selectedWeapon == 0)
        {
            pos.y += speed;
            rotation.z += 5;
        }
        else if (DataCtrl.Instance.selectedWeapon == 1)
        {
            // Weapon 1 climbs 15 degrees off vertical; direction +1 drifts toward larger x and -1
            // toward smaller, and the sprite tilts to match.
            pos.y += speed * Mathf.Cos(15f * Mathf.Deg2Rad);
            pos.x += direction * speed * Mathf.Sin(15f * Mathf.Deg2Rad);
            rotation.z = -15 * direction;
        }
        this.transform.eulerAngles = rotation;
        this.transform.position = pos;

        // Leaves once y reaches the screen-edge height divided by 1.8.
        if (pos.y >= (UtilsCtrl.Instance.screenEdge.height) / 1.8f)
        {
            this.transform.localScale = scale;
            this.gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        float dps = 0f;
        if (DataCtrl.Instance.selectedWeapon == 0)
        {
            // Damage is the level's damage times GetDps(false), e.g. 2 × 10 = 20; weapon 0 also
            // spawns a hit particle and plays its sound.
            dps = DataCtrl.Instance.weaponUpdates1[DataCtrl.Instance.weapon1Lv].damage * DataCtrl.Instance.GetDps(false);

            GameObject weapon1boom = ParticlePool.Instance.GetPooledObject(this.transform.position, 4, 1);
            weapon1boom.SetActive(true);

            AudioCtrl.Instance.PlaySfx(AudioType.WEAPON1);
        }
        else if (DataCtrl.Instance.selectedWeapon == 1)
        {
            dps = DataCtrl.Instance.weaponUpdates2[DataCtrl.Instance.weapon2Lv].damage * DataCtrl.Instance.GetDps(false);
        }

        if (other.tag == "Enemy" || other.tag == "ElecEnemy")
        {
            other.gameObject.GetComponent<Enemy>().EnemyHurt(dps,this.transform.position);
        }
        else if (other.tag == "Boss")
        {
            other.gameObject.GetComponent<Boss>().EnemyBossHurt(dps, this.transform.position);
        }
        else if (other.tag == "Satellite")
        {
            other.gameObject.GetComponent<Satellite>().EnemyBossHurt(dps, this.transform.position);
        }


        // Any trigger contact ends the projectile, even with an object that has none of these
        // tags.
        this.transform.localScale = scale;
        this.gameObject.SetActive(false);
    }
}
