/*
 * Pools coin GameObjects in three sizes. Start fills each size with inactive children, and
 * GetPooledObject hands out an inactive coin, growing that size's list when all its coins are in
 * use. clear hides every active coin. Index 0 is small, 1 medium and 2 large throughout.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinsPool : MonoBehaviour
{
    //定义CoinsPool实例
    static private CoinsPool coinsPoolInstance;
    static public CoinsPool Instance
    {
        get { return coinsPoolInstance; }
    }
    //定义金币的预设
    public GameObject coinLPrefab;
    public GameObject coinMPrefab;
    public GameObject coinSPrefab;
    //定义金币池的金币个数
    int pooledAmount = 20;
    //定义金币池存放金币的列表
    List<GameObject> coinObjects;
    /// <summary>
    /// One list per size, indexed the same way as coinObjects.
    /// </summary>
    List<GameObject>[] pooledcoin = { new List<GameObject>(), new List<GameObject>(), new List<GameObject>() };
    //定义金币池大小
    bool lockPoolSize = false;
    //定义当前索引
    int currentIndex = 0;
    void Awake()
    {
        //初始化
        coinsPoolInstance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Prefab lookup ordered small, medium, large, so coinObjects[coinSize] matches
        // pooledcoin[coinSize] when the pool grows.
        coinObjects = new List<GameObject>();
        coinObjects.Add(coinSPrefab);
        coinObjects.Add(coinMPrefab);
        coinObjects.Add(coinLPrefab);
        //实例化在列表和层次视图中
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj1 = Instantiate(coinSPrefab);
            obj1.transform.SetParent(this.transform);
            obj1.SetActive(false);
            pooledcoin[0].Add(obj1);
            GameObject obj2 = Instantiate(coinMPrefab);
            obj2.transform.SetParent(this.transform);
            obj2.SetActive(false);
            pooledcoin[1].Add(obj2);
            // This yields 20 small, 20 medium and 10 large coins.
            if (i < 10)
            {
                GameObject obj3 = Instantiate(coinLPrefab);
                obj3.transform.SetParent(this.transform);
                obj3.SetActive(false);
                pooledcoin[2].Add(obj3);
            }
        }
    }
    //获取金币池中金币(已被实例化)
    public GameObject GetPooledObject(int coinSize)
    {
        // coinSize must be 0, 1 or 2; any other value throws on the array index.
        for (int i = 0; i < pooledcoin[coinSize].Count; i++)
        {
            // Round-robin scan from currentIndex, one value shared by all three sizes and taken
            // modulo the list scanned. The first inactive coin is returned, and currentIndex moves
            // one past it.
            int index = (currentIndex + i) % pooledcoin[coinSize].Count;
            if (!pooledcoin[coinSize][index].activeInHierarchy) //检查该物件是否隐藏
            {
                currentIndex = (index + 1) % pooledcoin[coinSize].Count;
                return pooledcoin[coinSize][index];
            }
        }
        //如果所有金币均是active,则初始化一个新的金币(lockPoolSize为false情况要发生)
        if (!lockPoolSize)
        {
            // The new coin keeps the prefab's active state and is appended, so later scans reuse
            // it.
            GameObject obj = Instantiate(coinObjects[coinSize]);
            obj.transform.SetParent(this.transform);
            pooledcoin[coinSize].Add(obj);
            return obj;
        }
        return null;
    }
    public void clear()
    {
        // coinObjects.Count is 3 here and serves as the number of size lists.
        for (int i = 0; i < coinObjects.Count; i++)
        {
            for (int j = 0; j < pooledcoin[i].Count; j++)
            {
                if (pooledcoin[i][j].activeInHierarchy)
                {
                    pooledcoin[i][j].SetActive(false);
                }

            }
        }
    }
}
