/*
 * Holds the spawn settings for one ball, plus a container that activates one child body chosen by
 * those settings on each spawn. It keeps the electric ring and shield effect on that body. On
 * Remove it hides every child and resets physics and scale so the container can be reused.
 */
using UnityEngine;

public struct EnemyData
{
	public Vector3 initPos;
	public Vector3 hSpeed;
	public Vector3 rSpeed;
	public float num;
	public int size;
	public float moveDis;
	public bool isBossEnemy;  //是否是Boss怪
	public int enemyId;  //怪物类型(0->炸弹，1->冰冻，2->暴走，3->金币翻倍)
	public bool isElecEnemy;  //是否是电怪
	public bool isPropEnemy;  //是否是道具怪
	public bool isBounce;  //是否弹射
	public int bounceTimes;  //剩余弹射次数
}
public class EnemyObject : MonoBehaviour
{
	public GameObject shieldEf;
	public GameObject enemyObj;
	public GameObject[] specialObj;  //特殊怪的对象
	public GameObject numObj;
	private GameObject obj;  //此次生成的怪物对象
	private bool isShield;
	private Vector3 localScale;
	public void Init(EnemyData enemyData)
	{
		//道具生成的怪物
		if (enemyData.isPropEnemy)
		{
			// Prop and electric bodies are forced to size 0; enemyData is a by-value copy, so this
			// only affects the Enemy set up below.
			if (specialObj[5])
			{
				obj = specialObj[5];
				enemyData.size = 0;
			}
		}
		//电怪
		else if(enemyData.isElecEnemy)
		{
			if (specialObj[6])
			{
				obj = specialObj[6];
				enemyData.size = 0;
				if (specialObj[7])  //电怪的电圈
				{
					specialObj[7].SetActive(true);
					specialObj[7].GetComponent<ElecEnemy>().Init(enemyData.num);
				}
			}
		}
		else
		{
			//普通怪生成
			if (!enemyData.isBossEnemy)
			{
				//变大的可弹射怪物
				if (enemyData.isBounce)
				{
					if(specialObj[4])
					{
						obj = specialObj[4];
					}
				}
				//普通怪物
				else
				{
					obj = enemyObj;
				}
			}
			//Boss怪生成
			else
			{
				if (specialObj[enemyData.enemyId])
				{
					obj = specialObj[enemyData.enemyId];
					//尺寸只有等于0的
					if (enemyData.enemyId < (int)BallType.boss)
					{
						enemyData.size = 0;
					}
				}
			}
		}
		obj.SetActive(true); //显示怪物
		// Position is set before Enemy.Init, which copies it to the number label.
		obj.transform.position = enemyData.initPos;
		// The scale captured here is restored in Remove.
		localScale = obj.transform.localScale;
		obj.GetComponent<Enemy>().Init(enemyData);
		isShield = false;
		if (shieldEf)
		{
			shieldEf.SetActive(false);
		}
	}
	public bool IsShield()
	{
		return isShield;
	}
	public void ShowElec()
	{
		if (specialObj[7])
		{
			specialObj[7].GetComponent<ElecEnemy>().ShowElec();
		}
	}
	void Update()
	{
		// The ring and shield effect are separate objects, so they are moved to the active body
		// each frame.
		if (specialObj[7] && specialObj[7].activeInHierarchy)
		{
			specialObj[7].transform.position = obj.transform.position;
		}
		if (isShield && shieldEf)
		{
			shieldEf.transform.position = obj.transform.position;
		}
	}
	private void HideEnemy()
	{
		for (int i = 0; i < specialObj.Length; i++)
		{
			if (specialObj[i])
			{
				specialObj[i].SetActive(false);
				if(i==7)  //特殊处理电怪的电圈缩放
				{
					// The ring is returned to a near-zero scale before its next use.
					specialObj[i].transform.localScale = new Vector3(.01f, .01f, 1);
				}
			}
		}
		enemyObj.SetActive(false);
	}
	public void HideEnemyNum()
	{
		numObj.SetActive(false);
	}
	public void Remove()  //怪物移除
	{
		HideEnemy();
		obj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		obj.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Gravity is switched off so the next Enemy.Init decides again from moveDis.
		obj.GetComponent<Rigidbody>().useGravity = false;
		obj.transform.localScale = localScale;
		obj.SetActive(false);
		gameObject.SetActive(false);
	}
	public void BoomRemove()
	{
		obj.GetComponent<Enemy>().CheckBoomRemove();
	}
	public void Ice()
	{
		obj.GetComponent<Enemy>().Ice();
	}
	public void ReleaseIce()
	{
		obj.GetComponent<Enemy>().ReleaseIce();
	}

	public void ShowShield(bool isShow)  //显示怪护盾
	{
		// While set, Enemy.EnemyHurt ignores all damage.
		isShield = isShow;
		if (shieldEf)
		{
			shieldEf.SetActive(isShow);
		}
	}
}
