/*
 * A spawned coin keeps the physics velocities given in Init, spins about y by a random whole step
 * each frame, and deactivates after the configured stay time; the collected flag is only stored
 * for other code to read.
 */
using UnityEngine;
using System.Globalization;

public class Coin : MonoBehaviour
{
	private int coins;
	private float time;
	private float rotate;
	public bool isCollected;
	public void Init(CoinData coinData)
	{
		isCollected = false;
		time = Time.time;
		transform.position = coinData.initPos;
		coins = coinData.coin;
		GetComponent<Rigidbody>().velocity = coinData.hSpeed;
		GetComponent<Rigidbody>().angularVelocity = coinData.rSpeed;
		rotate = UnityEngine.Random.Range(-5, 5);
	}
	public int GetCoins()
	{
		return coins;
	}
	void Update()
	{
		if (Time.time - time > float.Parse(DataCtrl.Instance.commonData.coinsStayTime, CultureInfo.InvariantCulture))
		{
			gameObject.SetActive(false);
		}
		else
		{
			transform.eulerAngles += new Vector3(0, rotate, 0);
		}
	}
	public void SetCollected(bool isCollect)
	{
		isCollected = isCollect;
	}
	public bool GetCollected()
	{
		return isCollected;
	}
}
