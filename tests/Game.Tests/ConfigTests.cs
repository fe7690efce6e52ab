/*
 * Drives the game by clicks and keys at fixed screen coordinates and judges GameConfig by the
 * scene lines printed, the look output and SystemData. The helpers read SystemData by line, find a
 * numbered button by its closing colour and pick the message label at 75,540. Several tests run
 * the game again on the same home, reading back what the first run wrote.
 */
using System.IO;
using System.Linq;
using Xunit;

// The config screen (GameConfig): opening and leaving it, its settings and their effect on the story, the volumes.
public class ConfigTests
{
	// 座標: タイトルの Start 1086,184, Config 1086,364; 物語の Config ボタン 1175,584; 設定画面の 1 (シーンモードへ) 817,40,
	// 2 (タイトル) 962,40, 3 (ゲームへ) 1107,40, 4-21 の組は左 822/右 967 (速度は 785-995), 音量は 22-29; 確認の Yes 520,420, No 760,420
	const string ToConfig = "wait 3\nclick 1086 364\nwait 3\n", Leave = "move 10 10\nkey Escape\nwait 3\n";
	/// <summary>
	/// Button lines in the look output end with a colour; these two mark a choice that is set and
	/// one that is not.
	/// </summary>
	const string On = "#a0b0e0ff", Off = "#506090ff";

	/// <summary>
	/// Settings(p)[i] is line i of SystemData, after a leading byte order mark is dropped and each
	/// line trimmed.
	/// </summary>
	static string[] Settings(Play p) { return p.Save("SystemData").TrimStart('\uFEFF').Split('\n').Select(l => l.Trim()).ToArray(); }
	static bool Button(Play p, string id, string colour) { return p.Look.Any(l => l.StartsWith("Button ") && l.Contains("\"" + id + "\" tex") && l.EndsWith(colour)); }
	static string Text(Play p) { return p.Look.FirstOrDefault(l => l.StartsWith("Label 75,540 ")); }

	[Fact]
	public void TitleConfigOpensAndEscapeWritesTheSettingsAndGoesBack()
	{
		Play p = Play.Run(ToConfig + "move 10 10\nlook\nclick 995 298\n" + Leave + "look\n");
		// Only the lines printed between entering GameConfig and going back to the title are
		// searched: reached from the title, the screen offers 2 but neither 1 nor 3.
		string[] config = p.Out.Split("scene GameConfig")[1].Split("scene GameTitle")[0].Split('\n');
		Assert.Contains(config, l => l.StartsWith("Button 897,20 130x40 depth 3 \"2\""));
		Assert.DoesNotContain(config, l => l.Contains("\"3\" tex") || l.Contains("\"1\" tex"));
		Assert.EndsWith("scene GameConfig\nscene GameTitle", string.Join("\n", p.Out.Split('\n').Where(l => l.StartsWith("scene "))));
		// 995,298 is the top text speed: 785 gives 1 in the settings test and this gives 4,
		// written when Escape leaves the screen.
		Assert.Equal("4", Settings(p)[2]);
		Assert.True(p.Shows("Button 936,329 300x70 depth 3 \"3\""));
	}

	[Fact]
	public void StoryConfigByKeyOrButtonReturnsToTheGameOrGoesToTheTitle()
	{
		// C opens the config from the story and a right click leaves it; then the Config button at
		// 1175,584 is used twice, left once by 3 (1107,40) and once by 2 (962,40) with Yes
		// (520,420).
		Play p = Play.Run("wait 3\nclick 1086 184\nwait 3\nkey C\nwait 3\nmove 10 10\nlook\nrclick 10 10\nwait 3\nlook\n"
			+ "move 1175 584\nwait 0.1\nclick 1175 584\nwait 3\nclick 1107 40\nwait 3\nlook\nmove 1175 584\nwait 0.1\nclick 1175 584\nwait 3\nclick 962 40\nwait 1\nclick 520 420\nwait 4\n");
		string[] scenes = p.Out.Split('\n').Where(l => l.StartsWith("scene ")).ToArray();
		Assert.Equal(new[] { "scene Boot", "scene GameTitle", "scene GameMain", "scene GameConfig", "scene GameMain", "scene GameConfig", "scene GameMain", "scene GameConfig", "scene GameTitle" }, scenes);
		// Each look begins with the screen line, so looks[1] is the first look's output, looks[2]
		// the second and so on.
		string[] looks = p.Out.Split("Screen 1280x720");
		Assert.Contains("\"3\" tex 130x40", looks[1]);
		Assert.Contains("\"Message　one.\"", looks[2]);
		Assert.Contains("\"Message　one.\"", looks[3]);
	}

	[Fact]
	public void BackToSceneModeShowsDuringAReplayAndNoKeepsTheScreen()
	{
		// The home's DidScene marks the first scene as seen, so the run can start a replay from
		// scene mode.
		string home = Play.HomeWith("DidScene", "1 First\n1 First\n" + string.Concat(Enumerable.Repeat("0\n", 18)));
		Play p = Play.Run("wait 3\nclick 1086 454\nwait 2\nclick 1086 364\nwait 3\nclick 403 121\nwait 4\nkey C\nwait 3\nmove 10 10\nlook\n"
			+ "click 817 40\nwait 1\nclick 760 420\nwait 1\nmove 10 10\nlook\nclick 817 40\nwait 1\nclick 520 420\nwait 4\n", home);
		string[] looks = p.Out.Split("Screen 1280x720");
		// Button 1 shows during the replay and is still there after No (760,420); Yes then goes to
		// SceneMode.
		Assert.Contains("Button 752,20 130x40 depth 3 \"1\"", looks[1]);
		Assert.Contains("Button 752,20 130x40 depth 3 \"1\"", looks[2]);
		Assert.EndsWith("scene GameConfig\nscene SceneMode", string.Join("\n", p.Out.Split('\n').Where(l => l.StartsWith("scene "))));
		// 普通のプレイでは出ない
		Play q = Play.Run("wait 3\nclick 1086 184\nwait 3\nkey C\nwait 3\nlook\n");
		Assert.False(q.Shows("Button 752,20"));
	}

	[Fact]
	public void SettingsAreShownWrittenUsedByTheStoryAndKeptAfterARestart()
	{
		// 既読のみスキップ off, 名前の色 off, 文字速度 1, オート速度 4, BGM を下げる off, ページでボイスを止める on, 全画面
		Play p = Play.Run(ToConfig + "click 967 410\nclick 967 467\nclick 785 298\nclick 995 350\nclick 967 192\nclick 822 246\nclick 967 135\nwait 3\nmove 10 10\nlook\n"
			+ Leave + "click 1086 184\nwait 3\nkey Return\nwait 0.1\nlook\n");
		Assert.Equal(new[] { "False", "False", "1", "4", "False", "True", "False" }, Settings(p).Take(7));
		string[] config = p.Out.Split("Screen ")[1].Split('\n');
		foreach (string id in new[] { "5", "7", "8", "15", "17", "18", "21" })
			Assert.Contains(config, l => l.Contains("\"" + id + "\" tex") && l.EndsWith(On));
		foreach (string id in new[] { "4", "6", "9", "10", "11", "12", "13", "14", "16", "19", "20" })
			Assert.Contains(config, l => l.Contains("\"" + id + "\" tex") && l.EndsWith(Off));
		Assert.Equal("Screen 1280x720 fullscreen", p.Look[0]);
		Assert.StartsWith("Label 75,540 1100x150 depth 2 \"Mes\"", Text(p)); // 30 ms に 1 文字
		// Same home again: fullscreen and the chosen buttons come back from what the first run
		// wrote.
		Play again = Play.Run(ToConfig + "move 10 10\nlook\n", p.Home);
		Assert.Equal("Screen 1280x720 fullscreen", again.Look[0]);
		foreach (string id in new[] { "5", "7", "8", "15", "17", "18", "21" })
			Assert.True(Button(again, id, On), id);
	}

	[Fact]
	public void VolumesSetPlayMuteAndAreWritten()
	{
		Play p = Play.Run(ToConfig + "click 682 524\nclick 738 574\nclick 693 624\nclick 915 570\nclick 915 620\nwait 0.1\nlook\n"
			+ "click 602 575\nclick 602 625\nclick 915 570\nclick 915 620\nwait 0.1\nlook\n" + Leave + "look\n");
		// looks[1] follows setting the three volumes, looks[2] follows the clicks at 602,575 and
		// 602,625, after which SE and voice play at 0, and looks[3] is back on the title.
		string[] looks = p.Out.Split("Screen 1280x720");
		Assert.Contains("Audio CreateSoundScript bgm_title.wav volume 0.25", looks[1]);
		Assert.Contains("Audio CreateSeScript sys_over.wav volume 0.5", looks[1]);
		Assert.Matches("Audio CreateVoiceScript testvoice00[01].wav volume 0.3\n", looks[1]); // 見本のボイスはどれか 1 つ
		Assert.Contains("Slider 625,561 227x26 depth 3 \"0\"", looks[2]);
		Assert.Matches("Audio CreateVoiceScript testvoice00[01].wav volume 0\n", looks[2]);
		Assert.Matches("Audio CreateSeScript \\S+ volume 0\n", looks[2]);
		Assert.StartsWith("0.25", Settings(p)[7]);
		// 消音中は元の音量と消音を書き, 次に起動しても消音のまま, 消音を解くと元の音量
		Assert.Equal(new[] { "False", "True", "True" }, Settings(p).Skip(10).Take(3));
		Assert.StartsWith("0.49", Settings(p)[8]);
		Assert.StartsWith("0.29", Settings(p)[9]);
		Assert.Contains("Audio CreateSoundScript bgm_title.wav volume 0.25", looks[3]);
		// The first look, taken as the config opens, still plays SE at 0; after clicking 602,575
		// and 602,625 again, SE and voice are back at 0.5 and 0.3.
		Play again = Play.Run("wait 3\nclick 1086 364\nwait 0.1\nlook\nwait 3\nclick 602 575\nclick 602 625\nclick 915 570\nclick 915 620\nwait 0.1\nlook\n", p.Home);
		Assert.Contains("Audio CreateSeScript sys_start.wav volume 0", Play.Looks(again)[0]);
		Assert.Contains("Audio CreateSeScript sys_over.wav volume 0.5", again.Look);
		Assert.Matches("Audio CreateVoiceScript testvoice00[01].wav volume 0.3\n", string.Join("\n", again.Look) + "\n");
	}

	[Fact]
	public void WindowButtonLeavesFullScreenAndTheGameStartsInAWindowAgain()
	{
		Play p = Play.Run(ToConfig + "click 967 135\nwait 3\n" + Leave + "quit\n");
		// Run one turns on fullscreen (967,135); run two starts fullscreen, takes the window
		// button at 822,135 and shows 20 set and 21 not; run three starts in a window.
		Play q = Play.Run("wait 3\nlook\n" + ToConfig + "click 822 135\nwait 3\nmove 10 10\nlook\n" + Leave + "quit\n", p.Home);
		Assert.StartsWith("1280x720 fullscreen", q.Out.Split("Screen ")[1]);
		Assert.Equal("Screen 1280x720 window", q.Look[0]);
		Assert.True(Button(q, "20", On) && Button(q, "21", Off));
		Assert.Equal("True", Settings(q)[6]);
		Assert.Equal("Screen 1280x720 window", Play.Run("wait 3\nlook\n", p.Home).Look[0]);
	}

	// BGM を下げる (16 true / 17 false) とページでボイスを止める (18 true / 19 false): false の時に働く
	[Theory]
	[InlineData(822, 967, "volume 0.7", false)]
	[InlineData(967, 822, "volume 0.18", true)]
	public void VoiceSettingsLowerTheBgmAndKeepTheVoiceInTheStory(int bgmDown, int voiceOff, string bgm, bool voiceKept)
	{
		// The two x values pick the button in rows 192 and 246; wait 2.1 lands while the first
		// voice plays, and the second look follows Return.
		Play p = Play.Run(ToConfig + "click " + bgmDown + " 192\nclick " + voiceOff + " 246\n" + Leave + "click 1086 184\nwait 2.1\nlook\nkey Return\nlook\n");
		string[] looks = p.Out.Split("Screen 1280x720");
		Assert.Contains("Audio CreateVoiceScript v001.wav volume 1", looks[1]);
		Assert.Contains("Audio CreateSoundScript bgm01.wav " + bgm + "\n", looks[1]);
		Assert.Equal(voiceKept, looks[2].Contains("Audio CreateVoiceScript v001.wav"));
	}

	// オート速度 3 は 4/3 秒, 4 は 1 秒で次へ
	[Theory]
	[InlineData(925, false)]
	[InlineData(995, true)]
	public void AutoSpeedSetsTheWaitBeforeTheNextLine(int button, bool next)
	{
		// wait 1.15 is 69 frames: past the 60 of speed 4, short of the 80 of speed 3.
		Play p = Play.Run(ToConfig + "click " + button + " 350\n" + Leave + "click 1086 184\nwait 3\nkey A\nwait 1.15\nlook\n");
		Assert.Equal(next, Text(p) != "Label 75,540 1100x150 depth 2 \"Message　one.\"");
	}

	// 既読のみスキップ (4 on / 5 off): on なら K のスキップは未読の行で止まる
	[Theory]
	[InlineData(822, "\"Message　two.")]
	[InlineData(967, "\"Choose　one.\"")]
	public void SkipStopsAtUnreadTextOnlyWhenSet(int button, string shown)
	{
		// 822 sets 4 and 967 sets 5 in row 410; two seconds of K skipping then show where it
		// stopped.
		Play p = Play.Run(ToConfig + "click " + button + " 410\n" + Leave + "click 1086 184\nwait 3\nkey K\nwait 2\nlook\n");
		Assert.StartsWith("Label 75,540 1100x150 depth 2 " + shown, Text(p));
	}
}
