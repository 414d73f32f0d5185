/*
 * Shared harness: each Start builds a new game from scene 0 with a new save file, reset ad and SDK
 * flags, and a local time server whose clock reports one fixed moment. It then steps until the
 * start screen shows and the network time has arrived. The other helpers act on that game by
 * object path. Tests run one at a time because all of this state is static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 测试用: 每个测试从场景0开始一局新游戏 (新存档, 固定的网络时间)
public static class GameRun
{
	/// <summary>
	/// Default clock for Start; tests derive expected times such as login times from it.
	/// </summary>
	public static DateTime Today = new DateTime(2026, 3, 2, 10, 0, 0);

	public static void Start(DateTime? now = null, Action<DataCtrl> prefs = null)
	{
		Host.Reset();
		// A new file for every start, so no save carries over between tests.
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
		// Clears DataCtrl's singleton, so the next access builds one from the new save.
		typeof(DataCtrl).GetField("dataInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Ads.AdService.Available = true;
		Ads.AdService.Skip = false;
		SdkCtrl.isRewardAdClosed = false;
		SdkCtrl.isRewardAdGiven = 0;
		DateTime time = now ?? Today;
		// The captured time never changes, so the server always reports the same moment.
		TimeServer.Clock = () => time;
		SdkCtrl.timeURL = TimeServer.Start();
		GameScenes.Register();
		SceneManager.LoadScene((int)SceneType.loading);
		// Callers set both the instance field and the save entry, so a value holds whether it is
		// read from memory or reloaded.
		if (prefs != null)
		{
			Host.Step(1f / 60f); // 场景0已建好, 数据已读, 场景1还没开始
			prefs(DataCtrl.Instance);
		}
		// 网络时间在后台到达: 按真实时间等
		for (var clock = System.Diagnostics.Stopwatch.StartNew(); !(GameObject.Find("Canvas/StartObject") != null && DataCtrl.Instance.isGotTime) && clock.ElapsedMilliseconds < 20000; )
		{
			// The time request answers on a background task, so the loop sleeps 2 ms of real time
			// between steps. It gives up after 20 s of real time, and the assert below then fails.
			Host.Step(1f / 60f);
			System.Threading.Thread.Sleep(2);
		}
		Assert.True(GameObject.Find("Canvas/StartObject") != null && DataCtrl.Instance.isGotTime, "no start screen");
		// Half a second of game time for the start screen to settle.
		Host.Wait(0.5f);
	}

	// 等到条件成立 (游戏时间), 超时则失败
	public static void WaitFor(Func<bool> done, float seconds)
	{
		// Counts game time, one 1/60 step per failed check, so 5 s allows 300 steps.
		for (float t = 0; !done(); t += 1f / 60f)
		{
			Assert.True(t < seconds, "timed out");
			Host.Step(1f / 60f);
		}
	}

	public static void Click(string path)
	{
		// One step after the click lets its effects show before the caller looks.
		Assert.True(Host.Click(path), "no active button at " + path);
		Host.Step(1f / 60f);
	}

	public static string Text(string path)
	{
		GameObject o = GameObject.Find(path);
		Assert.True(o != null, "no active text at " + path);
		return o.GetComponent<Text>().text;
	}

	public static bool Shown(string path)
	{
		GameObject o = GameObject.Find(path);
		return o != null && o.activeInHierarchy;
	}

	// 场景里所有启用的物体 (含子物体) 中满足条件的
	public static IEnumerable<GameObject> Active(Func<GameObject, bool> f) => Host.Roots.SelectMany(r => All(r.transform)).Where(g => g.activeInHierarchy && f(g));

	/// <summary>
	/// Depth first, each parent before its children.
	/// </summary>
	static IEnumerable<GameObject> All(Transform t) => new[] { t.gameObject }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => All(t.GetChild(i))));

	public static T Get<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	// 手指移到物体下面 (车开不出 -0.8..0.8)
	public static void Aim(GameObject o) => Input.HostTouch(Camera.main.WorldToScreenPoint(new Vector3(Mathf.Clamp(o.transform.position.x, -0.8f, 0.8f), 0, 0)));

	// 手指按下开始一局 (先关掉第一次进入时自己打开的每日签到面板)
	public static void StartRound()
	{
		// The daily panel opens by itself on a first entry, and a touch does not start the round
		// while it is shown.
		if (Shown("Canvas/Daily")) Click("Canvas/Daily/Close");
		Input.HostTouch(new Vector2(540, 1500));
		WaitFor(() => Get<MyGame>("ScriptsMgr").GetStatus() == GameStatus.GAMING, 5f);
	}
}
