/*
 * Checks the pause panel and the settings panel. Pausing stops time and music without changing the
 * game status, resuming restarts both, and Home on either panel reloads the start screen. The
 * settings test also flips sound and vibration, checks that both are saved and still off in the
 * reloaded scene, and reads console output to see whether a hit vibrates. The console writer is
 * restored in finally whatever the outcome.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// 暂停, 继续, 设置 (声音, 振动, 主页)
public class PauseSettingsTests
{
	static MyGame Game => GameRun.Get<MyGame>("ScriptsMgr");
	/// <summary>
	/// The background music source is picked from the audio object's sources by its AudioType
	/// index.
	/// </summary>
	static AudioSource Bgm => AudioCtrl.Instance.GetComponents<AudioSource>()[(int)AudioType.BGMNORMAL];

	[Fact]
	public void PauseFreezesTheRoundAndResumeGoesOn()
	{
		GameRun.Start();
		GameRun.StartRound();
		Host.Wait(0.5f);
		Input.HostRelease();
		GameRun.Click("Canvas/PauseBtn");
		Assert.True(GameRun.Shown("Canvas/Pause"));
		Assert.Equal(GameRun.Text("Canvas/Score"), GameRun.Text("Canvas/Pause/Score"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Bgm.isPlaying);
		float t = Time.time;
		Host.Wait(5f);
		// With timeScale at 0, five seconds of host time leave Time.time unchanged.
		Assert.Equal(t, Time.time);
		Assert.Equal(GameStatus.GAMING, Game.GetStatus());
		GameRun.Click("Canvas/Pause/Resume");
		Assert.False(GameRun.Shown("Canvas/Pause"));
		Assert.True(Bgm.isPlaying);
		Input.HostTouch(new Vector2(540, 1500));
		Host.Wait(0.5f);
		Assert.True(Time.time > t + 0.4f);
		// 暂停面板的主页: 重新载入场景
		Input.HostRelease();
		GameRun.Click("Canvas/PauseBtn");
		GameRun.Click("Canvas/Pause/Home");
		GameRun.WaitFor(() => GameRun.Shown("Canvas/StartObject/StartShoot"), 5f);
		Assert.Equal(GameStatus.READY, Game.GetStatus());
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void SettingsSwitchSoundAndVibrateAndGoHome()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		try
		{
			GameRun.Start();
			GameRun.Click("Canvas/SettingsBtn");
			Assert.False(GameRun.Shown("Canvas/Settings/Home")); // 只在游戏中
			GameRun.Click("Canvas/Settings/Back");
			GameRun.StartRound();
			GameRun.Click("Canvas/SettingsBtn");
			Assert.True(Bgm.isPlaying);
			// SoundOn is the button shown while sound is on; clicking it turns sound off and saves
			// SOUNDOFF as 1. VibrateOn likewise saves VIBRATE as 1, which here means no vibration.
			GameRun.Click("Canvas/Settings/SoundOn");
			Assert.False(Bgm.isPlaying);
			GameRun.Click("Canvas/Settings/VibrateOn");
			Assert.Equal(1, PlayerPrefs.GetInt(DataObject.SOUNDOFF, 0));
			Assert.Equal(1, PlayerPrefs.GetInt(DataObject.VIBRATE, 0));
			Input.HostRelease();
			GameRun.Click("Canvas/Settings/Home");
			GameRun.WaitFor(() => GameRun.Shown("Canvas/StartObject/StartShoot"), 5f);
			Assert.Equal(GameStatus.READY, Game.GetStatus());
			// 新场景里设置仍然关着
			GameRun.Click("Canvas/SettingsBtn");
			Assert.True(GameRun.Shown("Canvas/Settings/SoundOff"));
			Assert.True(GameRun.Shown("Canvas/Settings/VibrateOff"));
			GameRun.Click("Canvas/Settings/Back");
			Console.SetOut(log);
			OverTests.PlayUntilHit();
			Assert.False(Bgm.isPlaying);
			Assert.DoesNotContain("Vibrate", log.ToString());
			GameRun.Click("Canvas/SettingsBtn");
			GameRun.Click("Canvas/Settings/VibrateOff");
			GameRun.Click("Canvas/Settings/Back");
			GameRun.Click("Canvas/StartObject/OverPanel/Revive/Revive");
			OverTests.PlayUntilHit();
			// After VibrateOff is clicked the pref goes back to 0 and the next hit prints a
			// vibrate message.
			Assert.Contains("Vibrate", log.ToString());
			Assert.Equal(0, PlayerPrefs.GetInt(DataObject.VIBRATE, 1));
			Assert.Equal(0, Host.Errors);
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
