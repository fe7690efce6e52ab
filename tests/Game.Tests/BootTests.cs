/*
 * Runs the game through Play with scripted commands and checks what starting it leaves behind: the
 * title scene, the save files boot writes with their default contents, and how env.txt and the
 * material's system file choose the material folder, the save folder and the screen size.
 */
using System.IO;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootMakesTheSaveDataAndLoadsTheTitle()
	{
		Play p = Play.Run("wait 2\n");
		Assert.Contains("scene GameTitle", p.Out);
		Assert.Equal("True\nTrue\n2\n2\nTrue\nFalse\nTrue\n0.7\n1\n1\nFalse\nFalse\nFalse\n", p.Save("SystemData"));
		Assert.True(File.Exists(Path.Combine(p.SaveData, "DidCG")));
		Assert.StartsWith("0\n0\n", p.Save("DidScene"));
		Assert.Equal(101, p.Save("BackLog").Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.True(Directory.Exists(Path.Combine(p.SaveData, "map")));
	}

	[Fact]
	public void EnvAndSystemSettingsNameTheMaterialTheSaveFolderAndTheSize()
	{
		string game = Play.CopyGame();
		Directory.Move(Path.Combine(game, "GameMaterial"), Path.Combine(game, "Mat2"));
		File.WriteAllText(Path.Combine(game, "env.txt"), "Material=Mat2\nBrand=B\nTitle=T\n");
		File.WriteAllText(Path.Combine(game, "Mat2/system/system"), "2\n");
		Play p = Play.Run("wait 3\nlook\n", folder: game);
		Assert.True(File.Exists(Path.Combine(p.Home, "AppData/Local/B/T/Mat2/SaveData/SystemData")));
		Assert.Equal("Screen 800x600 window", p.Look[0]);
		Assert.Contains(p.Look, l => l.StartsWith("Button ") && l.Contains("\"1\" tex 300x70"));

		// With %asset% in sp2 the saves go to a folder inside the game folder itself.
		File.WriteAllText(Path.Combine(game, "env.txt"), "Material=Mat2\nsp2=%asset%saves\n");
		p = Play.Run("wait 1\n", folder: game);
		Assert.True(File.Exists(Path.Combine(game, "saves/SystemData")));
	}
}
