/*
 * Shows the model of the selected side weapon and toggles the laser and flame objects that
 * Emitter's weapon cycles drive.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GameObject[] weapons;
    public GameObject[] weaponsPos;
    public GameObject weaponLight1;
    public GameObject weaponLight2;
    public GameObject weaponFire1;
    public GameObject weaponFire2;

    void Start()
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(false);
        }
        // A negative selectedWeapon leaves every weapon model hidden.
        if (DataCtrl.Instance.selectedWeapon >= 0)
            weapons[DataCtrl.Instance.selectedWeapon].SetActive(true);
    }

    public void ShowWeaponLight(bool isShow)
    {
        weaponLight1.SetActive(isShow);
        weaponLight2.SetActive(isShow);
    }

    public void ShowWeaponFire(bool isShow)
    {
        // The weapon 4 sound starts and stops together with both flame objects.
        if (isShow)
            AudioCtrl.Instance.PlaySfx(AudioType.WEAPON4);
        else
            AudioCtrl.Instance.StopSfx(AudioType.WEAPON4);
        weaponFire1.SetActive(isShow);
        weaponFire2.SetActive(isShow);
    }

    public void ResetWeaponLightScale()
    {
        // Each laser's third child carries Weapon3; calling SetWeaponScale re-applies the width
        // for the current weapon3Lv.
        Weapon3 w31 = weaponLight1.transform.GetChild(2).GetComponent<Weapon3>();
        Weapon3 w32 = weaponLight2.transform.GetChild(2).GetComponent<Weapon3>();
        w31.SetWeaponScale();
        w32.SetWeaponScale();
    }

    public void SelectWeapon(int weaponId)
    {
        // The choice is saved locally as well as in DataCtrl, and Emitter reads selectedWeapon
        // each frame, so the switch takes effect at once.
        DataCtrl.Instance.selectedWeapon = weaponId;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SELECTEDWEAPON, weaponId);
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(false);
        }
        weapons[weaponId].SetActive(true);
    }

    void Update()
    {

    }
}
