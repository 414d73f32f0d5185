/*
 * Pools enemy GameObjects in three sizes and sends actions to whichever enemies are currently
 * active. Awake builds the pools, and GetPooledObject hands out inactive enemies by size, growing
 * a list when needed. The other methods walk every list and call an EnemyObject method on each
 * active member: removal, bomb removal, hiding a number, freezing or unfreezing. The two removal
 * methods also report to the MyGame component on the object named "ScriptsMgr". Size index 0 is
 * small, 1 medium and 2 large.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemysPool : MonoBehaviour {
    //定义EnemysPool实例
    static private EnemysPool enemysPoolInstance;

    static public EnemysPool Instance
    {
        get { return enemysPoolInstance; }
    }

    //定义敌人的预设
    public GameObject enemyLPrefab;
    public GameObject enemyMPrefab;
    public GameObject enemySPrefab;
    //定义敌人池的敌人个数
    int pooledAmount = 8;

    //定义敌人池存放敌人的列表
    List<GameObject> enemyObjects;
    /// <summary>
    /// One list per size, indexed the same way as enemyObjects.
    /// </summary>
    List<GameObject>[] pooledEnemy = { new List<GameObject>(), new List<GameObject>(), new List<GameObject>() };

    //定义敌人池大小
    bool lockPoolSize = false;

    //定义当前索引
    int currentIndex = 0;

    void Awake()
    {
        //初始化
        enemysPoolInstance = this;
        // Ordered small, medium, large, so enemyObjects[enemySize] picks the prefab used for
        // growth.
        enemyObjects = new List<GameObject>();
        enemyObjects.Add(enemySPrefab);
        enemyObjects.Add(enemyMPrefab);
        enemyObjects.Add(enemyLPrefab);
        //实例化在列表和层次视图中
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj1 = Instantiate(enemySPrefab);
            obj1.transform.SetParent(this.transform);
            obj1.SetActive(false);
            pooledEnemy[0].Add(obj1);
            // With the outer loop this gives 8 small, 5 medium and 3 large enemies.
            if (i < 5)
            {
                GameObject obj2 = Instantiate(enemyMPrefab);
                obj2.transform.SetParent(this.transform);
                obj2.SetActive(false);
                pooledEnemy[1].Add(obj2);
            }
            if (i < 3)
            {
                GameObject obj3 = Instantiate(enemyLPrefab);
                obj3.transform.SetParent(this.transform);
                obj3.SetActive(false);
                pooledEnemy[2].Add(obj3);
            }
        }
    }

    //获取敌人池中敌人(已被实例化)
    public GameObject GetPooledObject(int enemySize)
    {
        // enemySize must be 0–2; any other value throws on the array index.
        for (int i = 0; i < pooledEnemy[enemySize].Count; i++)
        {
            // currentIndex is shared by the three lists and may have been set by another size.
            // With 5 medium enemies and currentIndex 6, the scan order is 1, 2, 3, 4, 0.
            int index = (currentIndex + i) % pooledEnemy[enemySize].Count;
            if (!pooledEnemy[enemySize][index].activeInHierarchy) //检查该物件是否隐藏
            {
                currentIndex = (index + 1) % pooledEnemy[enemySize].Count;
                return pooledEnemy[enemySize][index];
            }
        }
        //如果所有敌人均是active,则初始化一个新的敌人(lockPoolSize为false情况要发生)
        if (!lockPoolSize)
        {
            // Appended so later scans reuse it; its active state is the prefab's.
            GameObject obj = Instantiate(enemyObjects[enemySize]);
            obj.transform.SetParent(this.transform);
            pooledEnemy[enemySize].Add(obj);
            return obj;
        }
        return null;
    }

    /// <summary>
    /// Calls Remove on each active enemy, then calls MyGame's SetEnemyKilled(true, 2) and
    /// SetEnemyNumKilled(0f, true).
    /// </summary>
    public void clear()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < pooledEnemy[i].Count; j++)
            {
                if (pooledEnemy[i][j].activeInHierarchy)
                {
                    pooledEnemy[i][j].GetComponent<EnemyObject>().Remove();
                }

            }
        }
        // Both MyGame calls run after the loop, even when no enemy was active.
        GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyKilled(true, 2);
        GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyNumKilled(0f, true);
    }

    public void hideNum()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < pooledEnemy[i].Count; j++)
            {
                if (pooledEnemy[i][j].activeInHierarchy)
                {
                    pooledEnemy[i][j].GetComponent<EnemyObject>().HideEnemyNum();
                }

            }
        }
    }

    /// <summary>
    /// Same as clear, except each active enemy goes through BoomRemove instead of Remove.
    /// </summary>
    public void boomClear()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < pooledEnemy[i].Count; j++)
            {
                if (pooledEnemy[i][j].activeInHierarchy)
                {
                    pooledEnemy[i][j].GetComponent<EnemyObject>().BoomRemove();
                }

            }
        }
        GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyKilled(true, 2);
        GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyNumKilled(0f, true);
    }
    /// <summary>
    /// Returns a new list of the active enemies across all sizes. It is empty when none are active,
    /// and changing it does not alter the pools.
    /// </summary>
    public List<GameObject> GetEnemys()
    {
        List<GameObject> enemys = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < pooledEnemy[i].Count; j++)
            {
                if (pooledEnemy[i][j].activeInHierarchy)
                {
                    enemys.Add(pooledEnemy[i][j]);
                }

            }
        }
        return enemys;
    }
    /// <summary>
    /// Freezes only the enemies active now; enemies taken from the pool later are not affected.
    /// </summary>
    public void ice()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < pooledEnemy[i].Count; j++)
            {
                if (pooledEnemy[i][j].activeInHierarchy)
                {
                    pooledEnemy[i][j].GetComponent<EnemyObject>().Ice();
                }

            }
        }
    }
    /// <summary>
    /// Counterpart of ice, applied only to the enemies active at the time of the call.
    /// </summary>
    public void releaseIce()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < pooledEnemy[i].Count; j++)
            {
                if (pooledEnemy[i][j].activeInHierarchy)
                {
                    pooledEnemy[i][j].GetComponent<EnemyObject>().ReleaseIce();
                }

            }
        }
    }
}
