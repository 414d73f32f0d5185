/*
 * Keeps one shared pool of seven prop prefabs, each with its own list of inactive instances
 * created in Start. GetPooledObject returns a free instance of the requested prop index or
 * instantiates a new one, and clear deactivates every instance still showing. Returned props are
 * neither positioned nor scaled here; the caller places and activates them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropPool : MonoBehaviour
{
    static PropPool propsPoolInstance;
    public static PropPool Instance
    {
        get { return propsPoolInstance; }
    }
    void Awake()
    {
        propsPoolInstance = this;
    }

	public GameObject propIcePrefab;
	public GameObject propBombPrefab;
	public GameObject propMadPrefab;
	public GameObject propLifePrefab;
	public GameObject propDoublePrefab;
    public GameObject propShieldPrefab;
    public GameObject propSpeedPrefab;

	private bool lockPoolSize = false;
	private int currentIndex = 0;

	private List<GameObject> propObjects;
    /// <summary>
    /// The index order matches propObjects: 0 ice, 1 bomb, 2 mad, 3 life, 4 double, 5 shield, 6
    /// speed.
    /// </summary>
    private List<GameObject>[] pooledProp = { new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>(), new List<GameObject>() };
	private int pooledAmount = 5;
	void Start()
	{
		propObjects = new List<GameObject>();
		propObjects.Add(propIcePrefab);
		propObjects.Add(propBombPrefab);
		propObjects.Add(propMadPrefab);
		propObjects.Add(propLifePrefab);
		propObjects.Add(propDoublePrefab);
		propObjects.Add(propShieldPrefab);
        propObjects.Add(propSpeedPrefab);

		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject obj = Instantiate(propIcePrefab);
			obj.transform.SetParent(transform);
			obj.SetActive(false);
			pooledProp[0].Add(obj);
			
			GameObject obj2 = Instantiate(propBombPrefab);
			obj2.transform.SetParent(transform);
			obj2.SetActive(false);
			pooledProp[1].Add(obj2);
			
			GameObject obj3 = Instantiate(propMadPrefab);
			obj3.transform.SetParent(transform);
			obj3.SetActive(false);
			pooledProp[2].Add(obj3);
			
			GameObject obj4 = Instantiate(propLifePrefab);
			obj4.transform.SetParent(transform);
			obj4.SetActive(false);
			pooledProp[3].Add(obj4);
			
			GameObject obj5 = Instantiate(propDoublePrefab);
			obj5.transform.SetParent(transform);
			obj5.SetActive(false);
			pooledProp[4].Add(obj5);
			
			GameObject obj6 = Instantiate(propShieldPrefab);
			obj6.transform.SetParent(transform);
			obj6.SetActive(false);
			pooledProp[5].Add(obj6);

            GameObject obj7 = Instantiate(propSpeedPrefab);
            obj7.transform.SetParent(transform);
            obj7.SetActive(false);
            pooledProp[6].Add(obj7);
		}
	}

	/// <summary>
	/// Searches round-robin, with currentIndex shared across all seven lists. With 5 instances and
	/// currentIndex 4, it checks 4, 0, 1, 2, 3. An instance counts as free only while inactive, so
	/// the caller must activate it.
	/// </summary>
	public GameObject GetPooledObject(int propIdx)
	{
		for (int i = 0; i < pooledProp[propIdx].Count; i++)
		{
			int idx = (currentIndex + i) % pooledProp[propIdx].Count;
			if (!pooledProp[propIdx][idx].activeInHierarchy)
			{
				currentIndex = (idx + 1) % pooledProp[propIdx].Count;
				return pooledProp[propIdx][idx];
			}
		}

		if (!lockPoolSize)
		{
			GameObject obj = Instantiate(propObjects[propIdx]);
			obj.transform.SetParent(transform);
			pooledProp[propIdx].Add(obj);
			return obj;
		}
		return null;
	}

	public void clear()
	{
		// The loop is bounded by propObjects.Count, so calling clear before Start has built that
		// list throws.
		for (int i = 0; i < propObjects.Count; i++)
		{
			for (int j = 0; j < pooledProp[i].Count; j++)
			{
				if (pooledProp[i][j].activeInHierarchy)
				{
					pooledProp[i][j].SetActive(false);
				}
			}
		}
	}
}
