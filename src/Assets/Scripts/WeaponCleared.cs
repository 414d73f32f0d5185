/*
 * Shows the panel for a new weapon id from 0 to 3 with its localized name and, when a sprite
 * exists for that id, its icon. OnAssembly equips it on the Character's Weapon, and both buttons
 * hide the panel and call UICtrl.SetLevelInfo.
 */
using UnityEngine;
using UnityEngine.UI;

//过关获得新武器
public class WeaponCleared : MonoBehaviour
{
    public Text weaponName;
    public Image weaponIcon;
    public Sprite[] weaponSprites;  //可选：武器图标
    private int weaponId;

    public void GetNewWeapon(int id)
    {
        weaponId = id;
        Localization l = DataCtrl.Instance.localizationData;
        weaponName.text = new string[] { l.weapon1, l.weapon2, l.weapon3, l.weapon4 }[id];
        if (weaponSprites != null && id < weaponSprites.Length)
        {
            weaponIcon.sprite = weaponSprites[id];
        }
        gameObject.SetActive(true);
    }

    //装备
    public void OnAssembly()
    {
        GameObject.Find("Character").GetComponent<Weapon>().SelectWeapon(weaponId);
        OnCancel();
    }

    public void OnCancel()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        gameObject.SetActive(false);
        GameObject.Find("Canvas").GetComponent<UICtrl>().SetLevelInfo();
    }
}
