/*
 * Keeps one shared set of reusable particle effects: five lists of pooled instances, filled in
 * Start from five prefabs, plus single scene effects that are switched on and off directly.
 * GetPooledObject hands out an inactive instance of a type by index, placing and scaling it
 * through GetScale, and grows the list when none is free. clear deactivates every pooled instance
 * and the held status effects. Instance is set only once Awake has run, and pool requests need
 * Start to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class ParticlePool : MonoBehaviour
{
    bool isCoinExtra = false;
    static ParticlePool particlePoolInstance;
    public static ParticlePool Instance
    {
        get { return particlePoolInstance; }
    }
    void Awake()
    {
        // The last component to wake becomes the shared instance; before any Awake, Instance is
        // null.
        particlePoolInstance = this;
    }

	public GameObject particleBoomObj;
	public GameObject particleHitObj;
	public GameObject particleCoins;
	public GameObject particleSmoke;
    public GameObject particleFire;
	public GameObject particleShield;
	public GameObject particleBoom;
	public GameObject particleIce;
	public GameObject particleDouble;
	public GameObject particleMad;
	public GameObject particleObtain;
	private int pooledAmount = 5;

    /// <summary>
    /// One list per particle type, indexed by the particleType passed to GetPooledObject, in the
    /// same order as particleObjects built in Start (0 boom, 1 hit, 2 coins, 3 smoke, 4 fire).
    /// </summary>
    private List<GameObject>[] pooledObjects = {new List<GameObject>(),new List<GameObject>(),new List<GameObject>(),new List<GameObject>(),new List<GameObject>()};

	/// <summary>
	/// While false, a pool with no free instance grows by one new instance instead of returning
	/// null.
	/// </summary>
	private bool lockPoolSize = false;
	/// <summary>
	/// One search start is shared by all five lists, so it is always reduced modulo the length of
	/// the list being searched.
	/// </summary>
	private int currentIndex = 0;
	private List<GameObject> particleObjects;

	void Start()
	{
		particleObjects = new List<GameObject>();
		particleObjects.Add(particleBoomObj);
		particleObjects.Add(particleHitObj);
		particleObjects.Add(particleCoins);
		particleObjects.Add(particleSmoke);
        particleObjects.Add(particleFire);

		// Each pass adds one inactive copy of every prefab under this object, giving pooledAmount
		// (5) instances per type.
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject obj = Instantiate(particleBoomObj);
			obj.transform.SetParent(transform);
			obj.SetActive(false);
			pooledObjects[0].Add(obj);

			GameObject obj2 = Instantiate(particleHitObj);
			obj2.transform.SetParent(transform);
			obj2.SetActive(false);
			pooledObjects[1].Add(obj2);

			GameObject obj3 = Instantiate(particleCoins);
			obj3.transform.SetParent(transform);
			obj3.SetActive(false);
			pooledObjects[2].Add(obj3);

			GameObject obj4 = Instantiate(particleSmoke);
			obj4.transform.SetParent(transform);
			obj4.SetActive(false);
			pooledObjects[3].Add(obj4);

            GameObject obj5 = Instantiate(particleFire);
            obj5.transform.SetParent(transform);
            obj5.SetActive(false);
            pooledObjects[4].Add(obj5);
		}
	}

	/// <summary>
	/// Scans round-robin from currentIndex and returns the first instance not active in the
	/// hierarchy. With 5 instances and currentIndex 3, the order checked is 3, 4, 0, 1, 2. The
	/// caller must activate what it gets, since an instance left inactive can be handed out again.
	/// A particleType outside 0–4 throws on the array index.
	/// </summary>
	public GameObject GetPooledObject(Vector3 pos, int particleType, int enemySize = -1)
	{
		for (int i = 0; i < pooledObjects[particleType].Count; i++)
		{
			int idx = (currentIndex + i) % pooledObjects[particleType].Count;
			if (!pooledObjects[particleType][idx].activeInHierarchy)
			{
				currentIndex = (idx + 1) % pooledObjects[particleType].Count;
				pooledObjects[particleType][idx].transform.position = pos;
				pooledObjects[particleType][idx].transform.localScale = GetScale(particleType, enemySize);
				return pooledObjects[particleType][idx];
			}
		}

		if (!lockPoolSize)
		{
			// The new instance keeps its prefab's active state and joins the list for later reuse.
			GameObject obj = Instantiate(particleObjects[particleType]);
			obj.transform.SetParent(transform);
			obj.transform.position = pos;
			obj.transform.localScale = GetScale(particleType, enemySize);
			pooledObjects[particleType].Add(obj);
			return obj;
		}
		return null;
	}

	public void clear()
	{
		// Only the five pooled lists are reset here; particleBoom and particleObtain are left as
		// they are.
		for (int i = 0; i < 5; i ++)
		{
			for (int j = 0; j < pooledObjects[i].Count; j++)
			{
				if (pooledObjects[i][j].activeInHierarchy)
				{
					pooledObjects[i][j].SetActive(false);
				}
			}
		}

		ReleaseIce();
		ReleaseMad();
		ReleaseDouble();
		ReleaseShield();
	}

	/// <summary>
	/// For types 0, 1, 3 and 4, scale grows linearly with enemySize. For example, type 0 with size
	/// 2 gives 0.1 + 0.1·2 = 0.3 per axis, while the default size -1 gives 0 for type 0, 0.08 for
	/// type 1 and 0.4 for type 3.
	/// </summary>
	Vector3 GetScale(int particleType, int enemySize)
	{
		if (particleType == 0)
		{
			return new Vector3(0.1f, 0.1f, 0.1f) + new Vector3(0.1f, 0.1f, 0.1f) * enemySize;
		}
		else if (particleType == 1)
		{
			return new Vector3(0.1f, 0.1f, 0.1f) + new Vector3(0.02f, 0.02f, 0.02f) * enemySize;
		}
		else if (particleType == 2)
		{
			// Coins use fixed sizes: 0.2 (or 0.3 with the extra flag) when no enemy size is given,
			// otherwise 0.1 (or 0.2).
			if (enemySize == -1)
			{
				if (isCoinExtra)
					return new Vector3(0.3f, 0.3f, 0.3f);
				else
					return new Vector3(0.2f, 0.2f, 0.2f);
			}
			else
			{
				if (isCoinExtra)
					return new Vector3(0.2f, 0.2f, 0.2f);
				else
					return new Vector3(0.1f, 0.1f, 0.1f);
			}
		}
		else if (particleType == 3)
		{
			return new Vector3(0.6f, 0.6f, 0.6f) + new Vector3(0.2f, 0.2f, 0.2f) * enemySize;
		}
        else if (particleType == 4)
        {
            return new Vector3(0.1f, 0.1f, 0.1f) + new Vector3(0.1f, 0.1f, 0.1f) * enemySize;
        }
        else
		{
			return Vector3.one;
		}
	}

	public void Boom()
	{
		// The sound plays only when the effect turns on, so repeated calls while it shows neither
		// restart it nor replay the sound.
		if (!particleBoom.activeInHierarchy)
		{
			AudioCtrl.Instance.PlaySfx(AudioType.BOOMXL);
			particleBoom.SetActive(true);
		}
	}

	public void Ice()
	{
		if (!particleIce.activeInHierarchy)
		{
			particleIce.SetActive(true);
		}
	}

	public void ReleaseIce()
	{
		particleIce.SetActive(false);
	}

	public void Double()
	{
		if (!particleDouble.activeInHierarchy)
		{
			particleDouble.SetActive(true);
		}
	}

	public void ReleaseDouble()
	{
		particleDouble.SetActive(false);
	}

	public void Mad()
	{
		if (!particleMad.activeInHierarchy)
		{
			particleMad.SetActive(true);
		}
	}

	public void ReleaseMad()
	{
		particleMad.SetActive(false);
	}

	public void Shield(Vector3 pos)
	{
		if (!particleShield.activeInHierarchy)
		{
			particleShield.SetActive(true);
		}
		// The position is set on every call, even while the shield is already showing, so repeated
		// calls move it to the new point.
		particleShield.transform.position = pos;
	}

	public void ReleaseShield()
	{
		particleShield.SetActive(false);
	}

	public void SetCoinsExtra(bool extra)
	{
		isCoinExtra = extra;
	}

	public void Obtain()
	{
		particleObtain.SetActive(true);
	}
}
