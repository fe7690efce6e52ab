using System.IO;
using System.Linq;
using Xunit;

// Saving and loading: quick save, quick load, the save screen and the load screen, run through the start.
public class SaveLoadTests
{
	// タイトルの Start から最初の行 "Message one." (Alice, bg01, chara01 at C, bgm01) まで
	const string NewGame = "wait 2\nclick 1000 180\nwait 2\n";
	const string Next = "click 640 300\nwait 1\n";
	// 物語のボタン QSave, QLoad, Save, Load; セーブ・ロード画面の枠 1-4, ページ n, 上のボタン, 確認の Yes/No
	// (人と同じくまずボタンの上へ: 乗っている間はクリックで文が進まない)
	const string QSave = "move 1175 608\nwait 0.2\nclick 1175 608\n", QLoad = "move 1175 632\nwait 0.2\nclick 1175 632\n";
	const string SaveButton = "move 1175 656\nwait 0.2\nclick 1175 656\n";
	static string Slot(int n) { return "click 640 " + (57 + 120 * n) + "\nwait 1\n"; }
	static string Page(int n) { return "click " + (550 + 110 * n) + " 645\nwait 1\n"; }
	const string Title = "click 950 40\nwait 1\n", Middle = "click 780 40\nwait 2\n", Back = "click 1120 40\nwait 2\n";
	const string Yes = "click 520 420\nwait 2\n", No = "click 760 420\nwait 1\n";

	static bool Covered(Play p) { return p.Look.Any(l => l.Contains("depth -100")); }
	static bool Dialog(Play p) { return p.Shows("Button 460,400 120x40 depth 0"); }
	static string[] Scenes(Play p) { return p.Out.Split('\n').Where(l => l.StartsWith("scene ")).ToArray(); }

	[Fact]
	public void QuickSaveWritesTheMomentOfTheStory()
	{
		Play p = Play.Run(NewGame + "key F11\nwait 0.5\n");
		string[] at8 = p.Save("savedata00d").Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		Assert.Equal(new[] { "main First 8", "BG bg01 black", "FGC chara01 1" }, at8.Skip(1).Take(3));
		Assert.Contains("bgm bgm01", at8);
		Assert.Contains("name Alice", at8);
		Assert.Contains("nowtext Message　one.", at8);
		p = Play.Run(NewGame + Next + QSave + "wait 0.5\n");
		Assert.Contains("main First 11", p.Save("savedata00d"));
		Assert.Contains("nowtext Message　two.[r]Second　row.", p.Save("savedata00d"));
	}

	[Fact]
	public void QuickLoadGoesBackToTheSavedLineWithItsStageAndBacklog()
	{
		Play p = Play.Run(NewGame + "key F11\nwait 0.5\n" + Next + Next + QLoad + "wait 2\nlook\nkey H\nwait 1\nlook\n");
		Assert.Equal(new[] { "scene Boot", "scene GameTitle", "scene GameMain", "scene GameMain" }, Scenes(p));
		string[] story = p.Out.Split('\n').Reverse().SkipWhile(l => !l.StartsWith("Screen ")).Skip(1)
			.TakeWhile(l => !l.StartsWith("Screen ")).ToArray();
		Assert.Contains("Label 75,540 1100x150 depth 2 \"Message　one.\"", story);
		Assert.Contains("Label 50,476 240x44 depth 2 \"Alice\"", story);
		Assert.Contains(story, l => l.StartsWith("Image charaC body sprite 400x600"));
		Assert.Contains(story, l => l.StartsWith("Image ti2d sprite 1280x720 #808080ff"));
		Assert.Contains("Audio CreateSoundScript bgm01.wav volume 0.7", story);
		Assert.DoesNotContain(story, l => l.Contains("depth -100"));
		// 履歴はロードした行から
		Assert.Contains(p.Look, l => l.StartsWith("Label 160,87 960x80 depth 1 \"AliceMessage　one.\""));
		// = や空白のある文も全部戻る
		string folder = Play.CopyGame("Scenario/main/First.txt", "; top\n*start\n[cpg]\nOne=two three.\n[cpg]\nNext.\n[s]\n; end\n");
		p = Play.Run(NewGame + "key F11\nwait 0.5\n" + Next + QLoad + "wait 2\nlook\n", folder: folder);
		Assert.Contains("Label 75,540 1100x150 depth 2 \"One=two　three.\"", p.Look);
	}

	[Fact]
	public void SaveScreenSavesToSlotsOnPagesAndReturnsToTheStory()
	{
		Play p = Play.Run(NewGame + "key S\nwait 2\n" + Slot(1) + "look\n" + Page(2) + Slot(2) + Back + "look\n"
			+ Next + SaveButton + "wait 2\nlook\n");
		Assert.True(File.Exists(Path.Combine(p.SaveData, "thumbnail99.png")));
		Assert.Contains("nowtext Message　two.[r]Second　row.", p.Save("savedata99d"));
		Assert.Contains("main First 8", p.Save("savedata01d"));
		Assert.Contains("main First 8", p.Save("savedata06d"));
		Assert.True(File.Exists(Path.Combine(p.SaveData, "savedata01t.png")));
		Assert.True(File.Exists(Path.Combine(p.SaveData, "savedata06t.png")));
		string[] looks = p.Out.Split('\n');
		int first = System.Array.FindIndex(looks, l => l.StartsWith("Screen "));
		// 保存した枠はその文とサムネイル (画面写し) を見せる
		Assert.Contains("Label 454,133 530x80 depth 3 \"Message　one.\"", looks.Skip(first).Take(40));
		Assert.Contains("DrawTexture 297,137 144x81 depth 3 tex 1280x720 #00000000", looks.Skip(first).Take(40));
		Assert.Contains(looks, l => l.StartsWith("Label 75,540 1100x150 depth 2 \"Message　one.\""));
		// 次に開くと 2 ページ目, 枠 2 (6 番) にその文
		Assert.Contains("DrawTexture 720,625 100x40 depth 3 tex 100x40 #a0b0e0ff", p.Look);
		Assert.Contains("Label 454,253 530x80 depth 3 \"Message　one.\"", p.Look);
		Assert.Equal(new[] { "GameMain", "SaveScene", "GameMain", "SaveScene" }, Scenes(p).Skip(2).Select(s => s.Substring(6)));
	}

	[Fact]
	public void LoadScreenLoadsEachSlotAfterTheGameStartsAgain()
	{
		Play p = Play.Run(NewGame + "key S\nwait 2\n" + Slot(1) + Back + Next + "key S\nwait 2\n" + Page(2) + Slot(2));
		p = Play.Run("wait 2\nclick 1000 270\nwait 2\n" + Slot(1) + "look\n" + Yes + "look\n"
			+ "key L\nwait 2\n" + Page(2) + Slot(2) + Yes + "look\n", p.Home);
		Assert.Equal(new[] { "GameTitle", "LoadScene", "GameMain", "LoadScene", "GameMain" }, Scenes(p).Skip(1).Select(s => s.Substring(6)));
		string[] o = p.Out.Split('\n');
		int second = System.Array.FindIndex(o, System.Array.FindIndex(o, l => l.StartsWith("Screen ")) + 1, l => l.StartsWith("Screen "));
		Assert.Contains(o.Skip(second), l => l.StartsWith("Label 75,540 1100x150 depth 2 \"Message　one.\""));
		Assert.Contains(o.Skip(second), l => l.StartsWith("Image charaC body sprite 400x600"));
		Assert.Contains("Label 75,540 1100x150 depth 2 \"Message　two.\\nSecond　row.\"", p.Look);
		Assert.Contains("Audio CreateSoundScript bgm01.wav volume 0.7", p.Look);
		Assert.False(Covered(p));
	}

	[Fact]
	public void EmptyLoadSlotLoadsNothing()
	{
		Play p = Play.Run("wait 2\nclick 1000 270\nwait 2\n" + Slot(2) + "wait 1\nlook\n");
		Assert.Equal("scene LoadScene", Scenes(p).Last());
		Assert.False(Dialog(p));
		Assert.Contains("Button 284,243 720x108 depth 3 \" tip 10\"", p.Look);
	}

	// 変数は保存され, ロード後の計算と [if] に効く
	[Fact]
	public void VariablesAreSavedAndLoadedBack()
	{
		string folder = Play.CopyGame("Scenario/main/First.txt", string.Join("\n",
			"; top", "*start", "[cpg]", "[eval exp=\"v=1\"]", "Line A.", "[cpg]", "[eval exp=\"v+=1\"]", "Line B.", "[cpg]",
			"[if exp=\"v == 2\"]", "Two.", "[endif]", "[if exp=\"v == 3\"]", "Three.", "[endif]", "[cpg]", "End.", "[s]", "; end", ""));
		Play p = Play.Run(NewGame + "key F11\nwait 0.5\n" + Next + "key F12\nwait 2\n" + Next + Next + "look\n", folder: folder);
		Assert.Contains("flag000 v 1", p.Save("savedata00d"));
		Assert.Contains("Label 75,540 1100x150 depth 2 \"Two.\"", p.Look);
	}

	// QLoad は quick save があってからだけ; 使用中の枠は確かめてから上書き (No なら元のまま)
	[Fact]
	public void QuickLoadNeedsAQuickSaveAndAUsedSlotAsksFirst()
	{
		Play p = Play.Run(NewGame + "key F12\nwait 1\n" + QLoad + "wait 1\nkey S\nwait 2\n" + Slot(1) + Back + Next
			+ "key S\nwait 2\n" + Slot(1) + "look\n" + No + Slot(3) + Slot(1) + Yes);
		Assert.Equal(new[] { "GameMain", "SaveScene", "GameMain", "SaveScene" }, Scenes(p).Skip(2).Select(s => s.Substring(6)));
		Assert.True(Dialog(p));
		Assert.Contains("main First 11", p.Save("savedata01d"));
		Assert.Contains("main First 11", p.Save("savedata03d"));
		Assert.False(File.Exists(Path.Combine(p.SaveData, "savedata00d")));
	}

	// Title はゲームから来た時だけ尋ねる; Save と Back はゲームから来た時だけ; Escape と右クリックは来た所へ
	[Fact]
	public void MenuButtonsDependOnWhereTheScreenWasOpenedFrom()
	{
		Play p = Play.Run("wait 2\nclick 1000 270\nwait 2\nlook\nrclick 640 60\nwait 2\nclick 1000 270\nwait 2\n" + Title + "wait 1\n");
		string[] fromTitle = p.Out.Split('\n').SkipWhile(l => !l.StartsWith("Screen ")).TakeWhile(l => !l.StartsWith("scene")).ToArray();
		Assert.DoesNotContain(fromTitle, l => l.StartsWith("Button 702,20") || l.StartsWith("Button 1042,20"));
		Assert.Equal(new[] { "GameTitle", "LoadScene", "GameTitle", "LoadScene", "GameTitle" }, Scenes(p).Skip(1).Select(s => s.Substring(6)));
		p = Play.Run(NewGame + "key L\nwait 2\n" + Middle + "key Escape\nwait 2\nkey S\nwait 2\n" + Middle
			+ "rclick 640 60\nwait 2\nkey S\nwait 2\n" + Title + "look\n" + Yes + "wait 1\n");
		Assert.True(Dialog(p));
		Assert.Equal(new[] { "GameMain", "LoadScene", "SaveScene", "GameMain", "SaveScene", "LoadScene", "GameMain", "SaveScene", "GameTitle" },
			Scenes(p).Skip(2).Select(s => s.Substring(6)));
	}
}
