/*
 * Runs a short script, then checks the look output for five menu buttons and the title music.
 */
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleShowsItsMenuAndPlaysItsBgm()
	{
		Play p = Play.Run("wait 3\nlook\n");
		foreach (string id in new[] { "1", "2", "3", "4", "5" })
			Assert.Contains(p.Look, l => l.StartsWith("Button ") && l.Contains("\"" + id + "\" tex 300x70"));
		Assert.Contains("Audio CreateSoundScript bgm_title.wav volume 0.7", p.Look);
	}
}
