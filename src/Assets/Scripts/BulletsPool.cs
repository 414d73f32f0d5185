/*
 * Keeps reusable bullet GameObjects so firing can take a hidden instance instead of creating a new
 * one each shot. InitBulletPool fills four lists with inactive children of this object: main shots
 * for the selected tank, bombs, and two weapon bullet kinds. GetPooledObject then hands out an
 * inactive member of the list chosen by its type argument, and grows that list when none is free.
 * clear deactivates everything to return it all at once. An object counts as free exactly while it
 * is inactive in the hierarchy, so callers must activate what they get. The lists stay null until
 * InitBulletPool runs, so it must come before the other calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletsPool : MonoBehaviour
{
    //定义BulletsPool实例
    static private BulletsPool bulletsPoolInstance;

    /// <summary>
    /// Returns the instance stored in Awake; it is null until this component has woken.
    /// </summary>
    static public BulletsPool Instance
    {
        get { return bulletsPoolInstance; }
    }

    //定义子弹的预设
    public GameObject[] bulletObj;

    //定义两种武器子弹
    public GameObject[] weaponBulletObj;
    //定义子弹池的子弹个数
    int pooledAmount = 50;
    //定义子弹池存放子弹的列表
    List<GameObject> pooledObjects;
    List<GameObject> pooledObjectsBomb;

    List<GameObject> pooledObjectsWeapon1;
    List<GameObject> pooledObjectsWeapon2;

    //定义子弹池大小
    bool lockPoolSize = false;

    //定义当前索引
    int currentIndex = 0;

    void Awake()
    {
        //初始化
        bulletsPoolInstance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    //初始化子弹池
    public void InitBulletPool()
    {
        pooledObjects = new List<GameObject>();
        pooledObjectsBomb = new List<GameObject>();
        pooledObjectsWeapon1 = new List<GameObject>();
        pooledObjectsWeapon2 = new List<GameObject>();
        //实例化在列表和层次视图中
        for (int i = 0; i < pooledAmount; i++)
        {
            // Main shots use the prefab at bulletObj[DataCtrl.Instance.selectedTank]; the last
            // bulletObj entry is kept for bombs.
            GameObject obj = Instantiate(bulletObj[DataCtrl.Instance.selectedTank]);
            obj.transform.SetParent(this.transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);//将其中一个加到pooledObjects列表中
            // Bombs are pre-made only when the selected tank's skillType is 50. Otherwise the bomb
            // list starts empty, and each type 1 request falls through to creating a new bomb.
            if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 50)
            {
                //bomb
                GameObject obj2 = Instantiate(bulletObj[bulletObj.Length - 1]);
                obj2.transform.SetParent(this.transform);
                obj2.SetActive(false);
                pooledObjectsBomb.Add(obj2);
            }
            // The bounds give 10 weapon-1 bullets (i 0–9) and 40 weapon-2 bullets (i 0–39) against
            // 50 main shots. weaponBulletObj[0] feeds weapon 1 and weaponBulletObj[1] feeds weapon
            // 2, so it needs two entries.
            if (i < 40)
            {
                if (i < 10)
                {
                    //武器1
                    GameObject obj2 = Instantiate(weaponBulletObj[0]);
                    obj2.transform.SetParent(this.transform);
                    obj2.SetActive(false);
                    pooledObjectsWeapon1.Add(obj2);
                }

                //武器2
                GameObject obj3 = Instantiate(weaponBulletObj[1]);
                obj3.transform.SetParent(this.transform);
                obj3.SetActive(false);
                pooledObjectsWeapon2.Add(obj3);
            }
        }
    }

    //获取子弹池中子弹(已被实例化)
    public GameObject GetPooledObject(int type)
    {
        // type 0 is the main shot, 1 the bomb, and 2 the weapon bullet chosen by
        // DataCtrl.Instance.selectedWeapon (0 or 1). Any other type or weapon value returns null.
        if (type == 0)
        {
            for (int i = 0; i < pooledObjects.Count; i++)
            {
                // currentIndex is one scan start shared by all four lists, taken modulo the list
                // being scanned. With 50 objects and currentIndex 48, the order is 48, 49, 0, 1
                // and so on. The free slot found moves currentIndex one past it.
                int index = (currentIndex + i) % pooledObjects.Count;
                if (!pooledObjects[index].activeInHierarchy) //检查该物件是否隐藏
                {
                    currentIndex = (index + 1) % pooledObjects.Count;
                    return pooledObjects[index];
                }
            }
            //如果所有子弹均是active,则初始化一个新的子弹(lockPoolSize为false情况要发生)
            if (!lockPoolSize)
            {
                // Reached only when every object in the list is active. The new instance is
                // appended and returned without SetActive(false), so it keeps the prefab's active
                // state.
                GameObject obj = Instantiate(bulletObj[DataCtrl.Instance.selectedTank]);
                obj.transform.SetParent(this.transform);
                pooledObjects.Add(obj);
                return obj;
            }
        }
        else if (type == 1)
        {
            for (int i = 0; i < pooledObjectsBomb.Count; i++)
            {
                int index = (currentIndex + i) % pooledObjectsBomb.Count;
                if (!pooledObjectsBomb[index].activeInHierarchy) //检查该物件是否隐藏
                {
                    currentIndex = (index + 1) % pooledObjectsBomb.Count;
                    return pooledObjectsBomb[index];
                }
            }
            //如果所有子弹均是active,则初始化一个新的子弹(lockPoolSize为false情况要发生)
            if (!lockPoolSize)
            {
                GameObject obj = Instantiate(bulletObj[bulletObj.Length - 1]);
                obj.transform.SetParent(this.transform);
                pooledObjectsBomb.Add(obj);
                return obj;
            }
        }
        else if (type == 2)
        {
            // Weapon bullets come from whichever list matches the selected weapon, which is read
            // on every call.
            if (DataCtrl.Instance.selectedWeapon == 0)
            {
                for (int i = 0; i < pooledObjectsWeapon1.Count; i++)
                {
                    int index = (currentIndex + i) % pooledObjectsWeapon1.Count;
                    if (!pooledObjectsWeapon1[index].activeInHierarchy) //检查该物件是否隐藏
                    {
                        currentIndex = (index + 1) % pooledObjectsWeapon1.Count;
                        return pooledObjectsWeapon1[index];
                    }
                }
                if (!lockPoolSize)
                {
                    GameObject obj = Instantiate(weaponBulletObj[0]);
                    obj.transform.SetParent(this.transform);
                    pooledObjectsWeapon1.Add(obj);
                    return obj;
                }
            }
            else if (DataCtrl.Instance.selectedWeapon == 1)
            {
                for (int i = 0; i < pooledObjectsWeapon2.Count; i++)
                {
                    int index = (currentIndex + i) % pooledObjectsWeapon2.Count;
                    if (!pooledObjectsWeapon2[index].activeInHierarchy) //检查该物件是否隐藏
                    {
                        currentIndex = (index + 1) % pooledObjectsWeapon2.Count;
                        return pooledObjectsWeapon2[index];
                    }
                }
                if (!lockPoolSize)
                {
                    GameObject obj = Instantiate(weaponBulletObj[1]);
                    obj.transform.SetParent(this.transform);
                    pooledObjectsWeapon2.Add(obj);
                    return obj;
                }
            }

        }


        // Reached for an unknown type or selectedWeapon value, or when lockPoolSize is true.
        return null;
    }

    /// <summary>
    /// Hides every active object in all four lists, putting them all back in the free state. It
    /// throws if InitBulletPool has not run, since the lists are still null.
    /// </summary>
    public void clear()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(false);
            }
        }
        for (int i = 0; i < pooledObjectsBomb.Count; i++)
        {
            if (pooledObjectsBomb[i].activeInHierarchy)
            {
                pooledObjectsBomb[i].SetActive(false);
            }
        }
        for (int i = 0; i < pooledObjectsWeapon1.Count; i++)
        {
            if (pooledObjectsWeapon1[i].activeInHierarchy)
            {
                pooledObjectsWeapon1[i].SetActive(false);
            }
        }
        for (int i = 0; i < pooledObjectsWeapon2.Count; i++)
        {
            if (pooledObjectsWeapon2[i].activeInHierarchy)
            {
                pooledObjectsWeapon2[i].SetActive(false);
            }
        }
    }


}
