using UnityEngine;
using Xunit;

public class SmokeTests {
	[Fact]
	public void ResultSingleCountsUp () {
		Scene.New();
		Scene.game.gameMode = DCGameMode.single;
		Scene.game.playerData.ResetScore(3); Scene.game.playerData.SetScore(0.05f); Scene.game.playerData.SetScore(0.5f);
		Scene.game.playerData.UpdateAllSetTotalScore(10);
		ResultSingle r = Scene.Make<ResultSingle>();
		Host.Run(2f);
		Assert.Equal(Scene.game.GetFinalScore().ToString("N0"), r.scoreText.text);
	}
}
