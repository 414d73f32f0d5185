// The host's part of the game, what Unity's player and the device do: starts the time server,
// loads scene 0, runs the frames (60 a second, as the game asks), takes typed commands and shows the screen's texts.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Program gives each typed command fixed-length frames, so input and time advance the same way on
/// every run.
/// </summary>
public static class Program
{
	/// <summary>
	/// One sixtieth of a second, about 0.0167 s; touch, release and click each advance exactly one
	/// such frame after acting.
	/// </summary>
	const float Frame = 1f / 60f;

	public static void Main()
	{
		DateTime wallStart = DateTime.Now;
		// wallStart is captured once, so the reported time is wallStart plus Time.unscaledTime; at
		// an unscaledTime of 90 it reads wallStart + 90 s.
		TimeServer.Clock = () => wallStart.AddSeconds(Time.unscaledTime); // 设备的钟随着帧走
		// The URL from Start replaces SdkCtrl's default before any scene exists, so
		// SdkCtrl.GetTime asks this server.
		SdkCtrl.timeURL = TimeServer.Start();
		// Registration must come before LoadScene, which builds scene 0 through the registered
		// builder.
		GameScenes.Register();
		SceneManager.LoadScene((int)SceneType.loading);
		Host.Wait(2f);
		Console.WriteLine("commands: wait SECONDS | touch X Y | release | click PATH | show | quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Split(' ', 2) keeps the word and the rest: "touch 100 200" gives "touch" and "100
			// 200". A bare "wait" gives one element, so words[1] throws and the catch below
			// reports it.
			string[] words = line.Trim().Split(' ', 2);
			try
			{
				switch (words[0])
				{
					case "wait":
						Host.Wait(Number(words[1]));
						break;
					case "touch":
						string[] xy = words[1].Split(' ');
						Input.HostTouch(new Vector2(Number(xy[0]), Number(xy[1])));
						Host.Step(Frame);
						break;
					case "release":
						Input.HostRelease();
						Host.Step(Frame);
						break;
					case "click":
						Console.WriteLine(Host.Click(words[1]) ? "clicked " + words[1] : "no active button at " + words[1]);
						Host.Step(Frame);
						break;
					case "show":
						foreach (GameObject root in Host.Roots)
						{
							Show(root.transform, root.name);
						}
						// Find gives null when no active object is named "Character", as in scene
						// 0, so nothing is printed then.
						GameObject car = GameObject.Find("Character");
						if (car != null)
						{
							Console.WriteLine("Character: facing " + Mathf.RoundToInt(car.transform.eulerAngles.y)); // 车的朝向 (车库面板里转动)
						}
						break;
					case "quit":
						// quit stops the server and returns. End of input instead leaves the loop
						// and reaches the Stop after it.
						TimeServer.Stop();
						return;
					case "":
						break;
					default:
						Console.WriteLine("unknown command: " + words[0]);
						break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				Console.WriteLine("bad command: " + line); // 少了参数或不是数
			}
		}
		TimeServer.Stop();
	}

	static float Number(string text)
	{
		// The invariant culture makes "1.5" parse the same under any system locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// 球号旁边显示着的: 球的种类 (Ball, Elec...), 护盾, 电圈和它的放电
	static string Beside(Transform num)
	{
		string shown = "";
		// Lists the other active children of num's parent, each with its first child's name when
		// that child is active. For a ball whose active siblings are Ball and Ring, with Ring's
		// Spark active, the result is "Ball Ring/Spark".
		for (int i = 0; i < num.parent.childCount; i++)
		{
			Transform t = num.parent.GetChild(i);
			if (t != num && t.gameObject.activeSelf)
			{
				shown += (shown == "" ? "" : " ") + t.name + (t.childCount > 0 && t.GetChild(0).gameObject.activeSelf ? "/" + t.GetChild(0).name : "");
			}
		}
		return shown;
	}

	// 物体在屏幕上的点
	static string At(Transform node)
	{
		Vector3 at = Camera.main.WorldToScreenPoint(node.position);
		return " at " + Mathf.RoundToInt(at.x) + " " + Mathf.RoundToInt(at.y);
	}

	// 屏幕上可见的文字和按钮, 带路径
	static void Show(Transform node, string path)
	{
		// The return skips the node's whole subtree, so nothing under a hidden or zero-scaled node
		// is printed.
		if (!node.gameObject.activeInHierarchy || node.localScale.x == 0)
		{
			return; // 隐藏的或缩成0的看不见
		}
		Text text = node.GetComponent<Text>();
		if (text != null && !string.IsNullOrEmpty(text.text))
		{
			Console.WriteLine(path + ": " + text.text);
		}
		TextMesh ball = node.GetComponent<TextMesh>();
		if (ball != null && !string.IsNullOrEmpty(ball.text))
		{
			Console.WriteLine(path + ": " + ball.text + At(node) + " (" + Beside(node) + ")");
		}
		if (node.GetComponent<Prop>() != null) // 掉落的道具 (只有图)
		{
			Console.WriteLine(path + At(node));
		}
		Button button = node.GetComponent<Button>();
		if (button != null)
		{
			Console.WriteLine("[" + path + "]" + (button.interactable ? "" : " (disabled)"));
		}
		for (int i = 0; i < node.childCount; i++)
		{
			// Paths grow by child name, such as Canvas/StartObject/Mode/Level.
			Show(node.GetChild(i), path + "/" + node.GetChild(i).name);
		}
	}
}
