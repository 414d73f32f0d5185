using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingSceneLeadsToTheStartScreenInEnglish()
	{
		GameRun.Start();
		Assert.Equal("Touch to start", GameRun.Text("Canvas/StartObject/StartShoot"));
		Assert.Equal("Best: 0", GameRun.Text("Canvas/Best"));
		Assert.Equal("0", GameRun.Text("Canvas/Coins"));
		Assert.Equal("2026-03-02", DataCtrl.Instance.dateNow);
		Assert.NotNull(SdkCtrl.Instance);
	}
}
