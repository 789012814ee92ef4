/*
 * Scripts a run from the menu through Play.Run and checks its text: once the Game scene shows,
 * only level 1 is unlocked, and starting it shows a 1:28 timer.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void PlayOpensTheGameSceneWithLevelOneOpenAndStartsIt()
	{
		string output = Play.Run("click Play", "wait 3", "show", "click 1", "wait 2", "show");
		string levels = Play.After(output, "scene: Game");
		Assert.Contains("button: 1\n", levels);
		for (int n = 2; n <= 8; n++) Assert.Contains("button: " + n + " (locked)", levels);
		string running = Play.After(output, "text: Level: 1");
		Assert.Contains("text: 1:28 (white)", running);
		Assert.Contains("text: %0 (white)", running);
	}
}
