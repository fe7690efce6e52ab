using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using Xunit;
using static Play;

// Title extras (logos, opening movie, exit, links), edit start, the clickable map in the story and the free-layout title.
public class TitleExtrasTests
{
	/// <summary>
	/// These are RGBA bytes.
	/// </summary>
	static readonly byte[] Black = { 0, 0, 0, 255 }, Red = { 255, 0, 0, 255 }, Green = { 0, 255, 0, 255 },
		Blue = { 0, 0, 255, 255 }, Yellow = { 255, 255, 0, 255 }, Magenta = { 255, 0, 255, 255 };

	// A PNG in the game copy; px(x, y) gives the colour, y from the top.
	static void Png(string game, string path, int w, int h, Func<int, int, byte[]> px)
	{
		var data = new byte[w * h * 4];
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++) px(x, y).CopyTo(data, (y * w + x) * 4);
		using (var s = File.Create(Path.Combine(game, "GameMaterial", path)))
			new ImageWriter().WritePng(data, w, h, ColorComponents.RedGreenBlueAlpha, s);
	}

	static Func<int, int, byte[]> Plain(byte[] c) { return (x, y) => c; }

	// Coloured rectangles (x, y, w, h, colour) on black.
	static Func<int, int, byte[]> Regions(params (int x, int y, int w, int h, byte[] c)[] rs)
	{
		// Ranges are half-open, and the first matching rectangle wins. Anywhere else is black,
		// region 0.
		return (x, y) => rs.Where(r => x >= r.x && x < r.x + r.w && y >= r.y && y < r.y + r.h).Select(r => r.c).FirstOrDefault() ?? Black;
	}

	// system/basecolor: the palette whose order numbers the regions (black = 0 = no region), 21 colours.
	static readonly byte[][] Pal = new[] { Black, Red, Green, Blue, Yellow, Magenta }
		.Concat(Enumerable.Range(6, 15).Select(i => new byte[] { (byte)(i * 12), 128, 64, 255 })).ToArray();

	static void Palette(string game)
	{
		// Pixel x holds Pal[x], so a colour's x is its region number. i*12 tops out at 240, within
		// a byte, and Pal[15] is (180,128,64).
		Png(game, "system/basecolor.png", Pal.Length, 1, (x, y) => Pal[x]);
	}

	static void Copy(string game, string from, string to)
	{
		// Here an existing target is replaced.
		File.Copy(Path.Combine(game, "GameMaterial", from), Path.Combine(game, "GameMaterial", to), true);
	}

	// Where the n-th `look` starts in the output.
	static int At(Play p, int n)
	{
		int at = -1;
		// Starting at -1 makes the first search begin at index 0. A run with fewer looks gives -1.
		for (int i = 0; i <= n; i++) at = p.Out.IndexOf("\nScreen ", at + 1);
		return at;
	}

	/// <summary>
	/// Both the first and the fifth menu buttons must show.
	/// </summary>
	static bool Menu(string[] look) { return Has(look, "Button 936,149 300x70 depth 3 \"1\"") && Has(look, "Button 936,509 300x70 depth 3 \"5\""); }

	// Move the mouse onto a spot, let the map see it, then click it (as a user does).
	static string Pick(int x, int y) { return $"move {x} {y}\nwait 0.3\nclick {x} {y}\n"; }

	[Fact]
	public void LogoPagesShowInTurnAndAClickOrEnterSkipsThem()
	{
		// Setting the number before "start" to 3 instead of 1 gives two logo pages before the
		// title's own.
		string game = Play.CopyGame("system/title", File.ReadAllText(Path.Combine(Play.Root, "GameMaterial/system/title")).Replace("\n1\nstart", "\n3\nstart"));
		Png(game, "titleimage/titlepage2.png", 1280, 720, Plain(new byte[] { 16, 32, 48, 255 }));
		Png(game, "titleimage/titlepage3.png", 1280, 720, Plain(new byte[] { 64, 80, 96, 255 }));
		Play p = Play.Run("wait 1\nlook\nclick 10 10\nwait 1.5\nlook\nkey Return\nwait 2.5\nlook\n", folder: game);
		var looks = Looks(p);
		Assert.Equal(3, looks.Length);
		Assert.True(Has(looks[0], "DrawTexture 0,0 1280x720 depth 3 tex 1280x720 #303040ff") && !Menu(looks[0]));
		Assert.True(Has(looks[0], "DrawTexture 0,0 1280x720 depth -100"), "the logo fades in");
		// page 1 would stay 3 s: the click moved on to page 2
		Assert.True(Has(looks[1], "DrawTexture 0,0 1280x720 depth 3 tex 1280x720 #102030ff") && !Menu(looks[1]));
		// page 2 would stay 5 s: Enter moved on to the last page, the title's own, with its menu
		Assert.True(Has(looks[2], "DrawTexture 0,0 1280x720 depth 3 tex 1280x720 #405060ff") && Menu(looks[2]));
	}

	[Fact]
	public void TitleMoviePlaysPausesOnXAndEndsInTheMenuWithAVoiceOrIsSkippedByEnter()
	{
		string game = Play.CopyGame();
		// A title.ogv makes the title play a movie.
		Copy(game, "video/op.ogv", "video/title.ogv");
		const string movie = "DrawTexture 0,0 1280x720 depth 3 tex 0x0";
		// the ~1 s movie starts 1 s into the title; X at 1.5 s pauses it for 2 s, X again resumes it
		Play p = Play.Run("wait 1.5\nlook\nkey X\nwait 2\nlook\nkey X\nwait 1\nlook\n", folder: game);
		var looks = Looks(p);
		Assert.True(Has(looks[0], movie) && !Menu(looks[0]));
		Assert.True(Has(looks[1], movie) && !Menu(looks[1]), "paused, the movie stays");
		// The movie ends once, and only after the second X.
		Assert.Equal(1, p.Out.Split('\n').Count(l => l == "end of movie"));
		Assert.True(p.Out.IndexOf("end of movie") > At(p, 1), "it ends only after it was resumed");
		Assert.True(!Has(looks[2], movie) && Menu(looks[2]));
		Assert.True(Has(looks[2], "Audio CreateVoiceScript sys_ti00"), "a title voice follows the movie");

		// Enter while it plays skips it: the menu comes without the movie running to its end
		p = Play.Run("wait 1.5\n" + string.Concat(Enumerable.Repeat("key Return\n", 25)) + "look\n", folder: game);
		Assert.True(Menu(p.Look) && !Has(p.Look, movie));
		Assert.DoesNotContain("end of movie", p.Out);
		Assert.True(Has(p.Look, "Audio CreateVoiceScript sys_ti00"));
	}

	[Fact]
	public void ExitButtonOrEscapeOpensTheDialogNoReturnsYesQuits()
	{
		const string dialog = "DrawTexture 400,260 480x200 depth 0";
		// 1000,540 is the exit button. In the dialog, 740,420 is No and 500,420 is Yes.
		Play p = Play.Run("wait 3\nclick 1000 540\nwait 1\nlook\nclick 740 420\nwait 1.5\nlook\nkey Escape\nwait 1\nlook\nclick 500 420\nwait 2\nlook\n");
		var looks = Looks(p);
		Assert.True(Has(looks[0], dialog) && Has(looks[0], "Audio CreateVoiceScript sys_en00"));
		Assert.True(!Has(looks[1], dialog) && Menu(looks[1]), "No returns to the menu");
		Assert.True(Has(looks[2], dialog), "Escape opens it too");
		Assert.Equal(3, looks.Length); // Yes ended the program before the last look
		// selectDo is called after the third look.
		Assert.Contains("Call selectDo", p.Out.Substring(At(p, 2)));
	}

	[Fact]
	public void LinkButtonsAndTheNoticePageOpenTheirAddresses()
	{
		string game = Play.CopyGame(
			"system/HomePageAddress", "http://a.example/tw\nhttp://b.example/hp\nhttp://c.example/notice\n",
			"system/postitle", "another2 20 600 any\nanother3 340 600 any\nanother4 660 600 any\ndemoback 10 10\ndemoHP 400 10\n");
		foreach (string n in new[] { "title_tw", "title_hp", "title_sp", "kokuchi_back", "kokuchi_hp" })
		{
			Copy(game, "titleimage/title_back.png", "titleimage/" + n + ".png");
			Copy(game, "titleimage/title_back_on.png", "titleimage/" + n + "_on.png");
		}
		Png(game, "titleimage/kokuchi.png", 1280, 720, Plain(new byte[] { 16, 32, 48, 255 }));
		// The clicks hit another2 (20,600), another3 (340,600) and another4 (660,600). On the
		// notice page, 450,30 hits demoHP and 50,30 hits demoback.
		Play p = Play.Run("wait 3\nclick 50 620\nclick 400 620\nclick 700 620\nwait 1.5\nlook\nclick 450 30\nclick 50 30\nwait 1.5\nlook\n", folder: game);
		var looks = Looks(p);
		// another2 and another3 open the first two lines of HomePageAddress, in file order, and
		// demoHP opens the third.
		Assert.Contains("OpenURL http://a.example/tw\nOpenURL http://b.example/hp\n", p.Out);
		Assert.True(Has(looks[0], "DrawTexture 0,0 1280x720 depth 3 tex 1280x720 #102030ff"), "the notice page");
		Assert.True(Has(looks[0], "Button 10,10 300x70 depth 3 \"22\"") && Has(looks[0], "Button 400,10 300x70 depth 3 \"23\"") && !Menu(looks[0]));
		Assert.Contains("OpenURL http://c.example/notice", p.Out);
		Assert.True(Menu(looks[1]) && Has(looks[1], "Button 20,600 300x70 depth 3 \"13\""), "back from the notice page");
	}

	[Fact]
	public void EditStartGoesStraightToTheStoryOnceAndWritesFalse()
	{
		// With ed set to True, boot goes straight to data.txt.
		string game = Play.CopyGame("system/ed", "True\n", "data.txt", ";edit\n[cpg]\nEditedLine.\n[s]\n;guard\n");
		Play p = Play.Run("wait 3\nlook\n", folder: game);
		Assert.Contains("scene GameMain", p.Out);
		Assert.DoesNotContain("scene GameTitle", p.Out);
		Assert.True(Has(p.Look, "Label 75,540 1100x150 depth 2 \"EditedLine.\""));
		// The flag is written back in lower case.
		Assert.Equal("false\n", File.ReadAllText(Path.Combine(game, "GameMaterial/system/ed")));
		// the next boot reads "false" and goes to the title as usual
		p = Play.Run("wait 3\nlook\n", folder: game);
		Assert.Contains("scene GameTitle", p.Out);
		Assert.True(Menu(p.Look));
	}

	[Fact]
	public void ClickMapInTheStoryJumpsToTheLabelOfTheClickedRegion()
	{
		string game = Play.CopyGame("Scenario/main/First.txt",
			";map\n[cpg]\nWhereTo?\n[ClickMap file=town]\n[MapSet num=1 target=*east]\n[MapSet num=2 target=*west]\n[s]\n" +
			"*east\n[cpg]\nWentEast.\n[s]\n*west\n[cpg]\nWentWest.\n[s]\n;guard\n");
		Palette(game);
		// Region 1 (red) sits at 100,100 and region 2 (green) at 600,300, each 200x150. Counted
		// from the bottom, red starts at 720-100-150 = 470, and its width shows as 200-1 = 199.
		var map = Regions((100, 100, 200, 150, Red), (600, 300, 200, 150, Green));
		Png(game, "bgimage/town_p.png", 1280, 720, map);
		Png(game, "town_p.png", 1280, 720, map); // FirstScript looks at the material's top folder
		Png(game, "bgimage/town.png", 1280, 720, Plain(new byte[] { 40, 90, 40, 255 }));
		Png(game, "bgimage/town_t.png", 1280, 720, Plain(new byte[] { 200, 200, 90, 255 }));
		// 20,20 is black, region 0, and 700,350 is inside the green region.
		Play p = Play.Run("wait 3\nclick 1000 180\nwait 3\nclick 640 100\nwait 1\n" + Pick(20, 20) + "wait 1\nlook\n" + Pick(700, 350) + "wait 1.5\nlook\n", folder: game);
		// the rectangles of regions 0..2 (x, y from the bottom, width, height), worked out at boot
		Assert.StartsWith("0 0 1279 719\n100 470 199 149\n600 270 199 149\n", p.Save("map/town_m"));
		var looks = Looks(p);
		// the map shows (hover picture under the map); a click outside every region does nothing
		Assert.True(Has(looks[0], "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #c8c85aff") && Has(looks[0], "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #285a28ff"));
		// Nothing jumped before the first look.
		Assert.DoesNotContain("jump t=", p.Out.Substring(0, At(p, 0)));
		// a click in region 2 goes on from *west
		Assert.Contains("jump t=*west", p.Out);
		Assert.True(Has(looks[1], "Label 75,540 1100x150 depth 2 \"WentWest.\"") && !Has(looks[1], "DrawTexture 0,0 1280x720 depth 4"));
	}

	[Fact]
	public void FreeLayoutTitleIsDrawnFromItsMapAndItsRegionsAct()
	{
		string game = Play.CopyGame();
		Palette(game);
		// regions 1..5 (start, load, config, gallery, exit; in the gallery: CG, scene, sound, back), 100 px apart
		var map = Regions(new[] { Red, Green, Blue, Yellow, Magenta }.Select((c, i) => (100, 100 + i * 100, 300, 80, c)).ToArray());
		foreach (string n in new[] { "titlepage1", "titlepage1a" })
		{
			Png(game, "titleimage/" + n + "_p.png", 1280, 720, map);
			Png(game, "titleimage/" + n + "_t.png", 1280, 720, Plain(new byte[] { 200, 200, 90, 255 }));
		}
		// The gallery page draws as #5a2828.
		Png(game, "titleimage/titlepage1a.png", 1280, 720, Plain(new byte[] { 90, 40, 40, 255 }));
		const string main = "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #303040ff", gallery = "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #5a2828ff";
		// The run goes exit, No at 740,420, gallery, back (region 4 on the gallery page), then
		// start.
		Play p = Play.Run("wait 3\nlook\n" + Pick(150, 540) + "wait 1\nlook\nclick 740 420\nwait 1.5\n" + Pick(150, 440) + "wait 1\nlook\n" +
			Pick(150, 440) + "wait 1\nlook\n" + Pick(150, 140) + "wait 1.5\n", folder: game);
		var looks = Looks(p);
		Assert.True(Has(looks[0], main) && Has(looks[0], "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #c8c85aff") && !Has(looks[0], "Button 936"));
		Assert.True(Has(looks[1], "DrawTexture 400,260 480x200 depth 0"), "exit asks first");
		Assert.True(Has(looks[2], gallery) && !Has(looks[2], main), "the gallery page");
		Assert.True(Has(looks[3], main), "back");
		Assert.Contains("scene GameMain", p.Out);

		Assert.Contains("scene LoadScene", Play.Run("wait 3\n" + Pick(150, 240) + "wait 1.5\n", folder: game).Out);
		Assert.Contains("scene GameConfig", Play.Run("wait 3\n" + Pick(150, 340) + "wait 1.5\n", folder: game).Out);
		Assert.Contains("scene CGMode", Play.Run("wait 3\n" + Pick(150, 440) + "wait 1\n" + Pick(150, 140) + "wait 1.5\n", folder: game).Out);

		// the free-layout sound screen: regions 15 and 16 play tracks 1 and 2 of system/sound
		var tracks = Regions((100, 100, 300, 80, Pal[15]), (100, 200, 300, 80, Pal[16]));
		Png(game, "recallimage/Soundpage1_p.png", 1280, 720, tracks);
		Png(game, "recallimage/Soundpage1_t.png", 1280, 720, Plain(new byte[] { 200, 200, 90, 255 }));
		Png(game, "recallimage/Soundpage1.png", 1280, 720, Plain(new byte[] { 40, 40, 90, 255 }));
		// The run goes gallery, then sound (150,340). On the sound page, 150,140 and 150,240 fall
		// in regions 15 and 16.
		p = Play.Run("wait 3\n" + Pick(150, 440) + "wait 1\n" + Pick(150, 340) + "wait 2\n" + Pick(150, 140) + "wait 1\nlook\n" + Pick(150, 240) + "wait 1\nlook\n", folder: game);
		looks = Looks(p);
		Assert.Contains("Audio CreateSoundScript bgm01.wav volume 0.7", looks[0]);
		Assert.Contains("Audio CreateSoundScript bgm02.wav volume 0.7", looks[1]);
	}

	[Fact]
	public void FreeLayoutSaveAndLoadScreensAreDrawnFromTheirMapsAndItsRegionsAct()
	{
		string game = Play.CopyGame();
		Palette(game);
		// regions 1..3: title, load (or save), back to the game
		var map = Regions((100, 100, 300, 80, Red), (100, 200, 300, 80, Green), (100, 300, 300, 80, Blue));
		// the save screen as one page (Savepage, its map and hover picture; Savepage1 says "free"), the load screen's page 1
		foreach (string n in new[] { "Savepage", "Loadpage1" })
		{
			Png(game, "saveloadimage/" + n + "_p.png", 1280, 720, map);
			Png(game, "saveloadimage/" + n + "_t.png", 1280, 720, Plain(new byte[] { 200, 200, 90, 255 }));
		}
		Png(game, "saveloadimage/Savepage.png", 1280, 720, Plain(new byte[] { 40, 40, 90, 255 }));
		// Savepage1 gets the same picture as Savepage.
		Copy(game, "saveloadimage/Savepage.png", "saveloadimage/Savepage1.png");
		Png(game, "saveloadimage/Loadpage1.png", 1280, 720, Plain(new byte[] { 90, 40, 40, 255 }));
		// S opens the save page. Then 150,240 is load, and 150,340 goes back to the game.
		Play p = Play.Run("wait 3\nclick 1000 180\nwait 3\nkey S\nwait 3\nlook\n" + Pick(150, 240) + "wait 3\nlook\n" + Pick(150, 340) + "wait 2\n", folder: game);
		var looks = Looks(p);
		// #28285a is 40,40,90.
		Assert.True(Has(looks[0], "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #28285aff"), "the save page");
		Assert.True(Has(looks[1], "DrawTexture 0,0 1280x720 depth 4 tex 1280x720 #5a2828ff"), "the load page");
		Assert.Contains("scene SaveScene\n", p.Out);
		string after = p.Out.Substring(p.Out.IndexOf("scene SaveScene"));
		// The load scene and then the game must follow the save scene.
		Assert.Matches("scene LoadScene\n(.|\n)*scene GameMain\n", after);
	}
}
