/*
 * ElecEnemy turns the elec spark on through ShowElec, and its Update turns it off once 0.2 s of
 * game time has passed.
 */
using UnityEngine;

//电怪的电圈
public class ElecEnemy : MonoBehaviour
{
	public GameObject elec;  //放电特效
	private float hideTime;

	public void Init(float num)
	{
		elec.SetActive(false);
	}

	//被击中时放电，片刻后隐藏
	public void ShowElec()
	{
		elec.SetActive(true);
		hideTime = Time.time + 0.2f;
	}

	void Update()
	{
		if (elec.activeSelf && Time.time >= hideTime)
		{
			elec.SetActive(false);
		}
	}
}
