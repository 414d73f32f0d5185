/*
 * Applies the laser's damage in timed ticks and hides parentObj after about two ticks; its width
 * follows the weapon 3 upgrade level.
 */
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;
using System.Globalization;

public class Weapon3 : MonoBehaviour
{
    public GameObject parentObj;

    private float nextLightHurt;
    private float removeTime;
    private Vector3 scale;

    void Awake()
    {
        // The prefab scale is kept so that each SetWeaponScale multiplies z from the base rather
        // than from a previous width.
        scale = this.transform.localScale;
        SetWeaponScale();
    }
    void Start()
    {

    }

    public void SetWeaponScale()
    {
        Vector3 vec = scale;
        vec.z = scale.z * DataCtrl.Instance.weaponUpdates3[DataCtrl.Instance.weapon3Lv].width;
        this.transform.localScale = vec;
    }

    void OnEnable()
    {
        // With an interval of 0.5 s, damage can land from 0.5 s and again from 1.0 s, and the
        // laser is removed at 1.025 s, so one activation gives at most two ticks.
        nextLightHurt = Time.time + float.Parse(DataCtrl.Instance.commonData.weapon3HurtInterval, CultureInfo.InvariantCulture);
        removeTime = Time.time + float.Parse(DataCtrl.Instance.commonData.weapon3HurtInterval, CultureInfo.InvariantCulture) * 2.05f;
    }

    void OnTriggerEnter(Collider other)
    {
        float dps = DataCtrl.Instance.GetDps(false);
        // The tick timer is shared by all colliders, so only one enemy is hurt per interval;
        // bosses and satellites are not hurt.
        if (Time.time >= nextLightHurt)
        {
            nextLightHurt = Time.time + float.Parse(DataCtrl.Instance.commonData.weapon3HurtInterval, CultureInfo.InvariantCulture);

            if (other.tag == "Enemy" || other.tag == "ElecEnemy")
            {
                other.gameObject.GetComponent<Enemy>().EnemyHurt(dps, this.transform.position);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }

    void Update()
    {
        if (Time.time >= removeTime)
        {
            parentObj.SetActive(false);
        }
    }
}
