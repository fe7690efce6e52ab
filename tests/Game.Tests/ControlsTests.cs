using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static Play;

// In-game controls: auto, skip, hiding the window, backlog, movies in the story, back to title.
public class ControlsTests
{
	// Boot, the title's Start button, and the story's first line ("Message one." or "Line 1.").
	const string Start = "wait 3\nclick 1000 180\nwait 3\n";

	// The message window shows this line.
	static bool Says(string[] look, string text)
	{
		return look.Any(l => l.StartsWith("Label 75,540 ") && l.EndsWith("\"" + text.Replace(' ', '\u3000') + "\""));
	}

	static bool Backlog(string[] look) { return look.Any(l => l.StartsWith("ScrollView ")); }

	// A scenario of n lines, "Line 1." (Alice, voice v001) to "Line n.", then [s].
	static string Lines(int n)
	{
		var s = new StringBuilder("; test\n*Scene001\n[cpg]\n[OnName name=Alice]\n[pv file=v001]\nLine 1.\n");
		for (int i = 2; i <= n; i++) s.Append("[cpg]\nLine " + i + ".\n");
		return s.Append("[s]\n; end\n").ToString();
	}

	static string Game(string scenario) { return Play.CopyGame("Scenario/main/First.txt", scenario); }

	// A home whose SystemData has "skip only read text" off (the other settings as FirstScript writes them).
	static string HomeSkippingAll()
	{
		return HomeWith("SystemData", "False\nTrue\n2\n2\nTrue\nFalse\nTrue\n0.7\n1\n1\nFalse\nFalse\nFalse\n");
	}

	static int LineShown(string[] look)
	{
		string l = look.First(x => x.StartsWith("Label 75,540 "));
		return int.Parse(l.Substring(l.IndexOf("Line\u3000") + 5).TrimEnd('"', '.'));
	}

	[Fact]
	public void AutoGoesOnByItselfUntilEnterAndTheAutoButtonTurnsItOnAgain()
	{
		Play p = Play.Run(Start + "key A\nwait 2.5\nlook\nkey Return\nwait 2.5\nlook\nmove 1175 536\nwait 0.3\nclick 1175 536\nwait 2.2\nlook\n",
			folder: Game(Lines(8)));
		string[][] looks = Looks(p);
		Assert.True(Says(looks[0], "Line 2."), "A: the next line after the auto time");
		Assert.True(Says(looks[1], "Line 3."), "Enter goes on once and ends auto");
		Assert.True(Says(looks[2], "Line 4."), "the Auto button");
		Assert.Equal(2, p.Out.Split('\n').Count(l => l == "Auto"));
	}

	[Fact]
	public void AutoWaitsForTheVoiceToEnd()
	{
		string folder = Play.CopyGame();
		// v001 (the first line's voice) lasts 8 s: 8000 Hz, 16-bit, mono, silent
		int bytes = 8000 * 2 * 8;
		var wav = new MemoryStream();
		var w = new BinaryWriter(wav);
		w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + bytes); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
		w.Write(Encoding.ASCII.GetBytes("data")); w.Write(bytes); w.Write(new byte[bytes]);
		File.WriteAllBytes(Path.Combine(folder, "GameMaterial/voice/v001.wav"), wav.ToArray());

		Play p = Play.Run("wait 3\nclick 1000 180\nwait 2.5\nkey A\nwait 3\nlook\nwait 5\nlook\n", folder: folder);
		string[][] looks = Looks(p);
		Assert.True(Says(looks[0], "Message one."), "the auto time is over but the voice still plays");
		Assert.Contains("Audio CreateVoiceScript v001.wav volume 1", looks[0]);
		Assert.True(Says(looks[1], "Message two.\\nSecond row."));
	}

	[Fact]
	public void HoldingCtrlSkipsLinesOnlyWhileHeld()
	{
		Play p = Play.Run(Start + "hold LeftControl 1\nwait 0.5\nlook\nwait 1\nlook\n", HomeSkippingAll(), Game(Lines(200)));
		string[][] looks = Looks(p);
		int at = LineShown(looks[0]);
		Assert.InRange(at, 6, 150);
		Assert.Equal(at, LineShown(looks[1]));
	}

	[Fact]
	public void KTurnsSkipOnAndOffAndTheSkipButtonTurnsItOn()
	{
		Play p = Play.Run(Start + "key K\nwait 0.5\nkey K\nwait 0.5\nlook\nwait 1\nlook\nmove 1175 560\nwait 0.3\nclick 1175 560\nwait 4\nlook\n",
			HomeSkippingAll(), Game(Lines(200)));
		string[][] looks = Looks(p);
		int at = LineShown(looks[0]);
		Assert.InRange(at, 10, 150);
		Assert.Equal(at, LineShown(looks[1]));
		Assert.Contains(" t=Line 200.", p.Out.Substring(p.Out.LastIndexOf("\nSkip\n")));
	}

	[Fact]
	public void SkipOnlyReadTextStopsAtTheFirstLineNotReadBefore()
	{
		// FirstScript's SystemData has "skip only read text" on.
		string folder = Game(Lines(8));
		Play first = Play.Run(Start + "key K\nwait 1\nlook\nkey Return\nwait 0.5\nkey Return\nwait 0.5\nlook\n", folder: folder);
		string[][] looks = Looks(first);
		Assert.True(Says(looks[0], "Line 2."), "on a first reading skip goes on one line only");
		Assert.True(Says(looks[1], "Line 4."));
		Assert.Contains("1", first.Save("Histry/main/First"));

		Play again = Play.Run(Start + "key K\nwait 1\nlook\n", first.Home, folder);
		Assert.True(Says(again.Look, "Line 5."));
	}

	[Fact]
	public void SpaceRightClickAndWinoffHideTheWindowAndClickOrEnterShowItAgain()
	{
		Play p = Play.Run(Start + "key Space\nwait 0.3\nlook\nkey Return\nwait 0.3\nlook\nrclick 600 300\nwait 0.3\nlook\nclick 600 300\nwait 0.3\nlook\n"
			+ "move 1218 510\nwait 0.3\nclick 1218 510\nwait 0.3\nlook\nkey Return\nwait 0.3\nlook\n");
		string[][] looks = Looks(p);
		for (int i = 0; i < 6; i += 2)
		{
			Assert.DoesNotContain(looks[i], l => l.StartsWith("Label 75,540 ") || l.StartsWith("DrawTexture 50,520 "));
			Assert.True(Says(looks[i + 1], "Message one."), "shown again without going on " + i);
		}
		Assert.DoesNotContain("num=9 ", p.Out);
	}

	[Fact]
	public void BacklogOpensWithHOrShiftUpReplaysAVoiceAndClosesWithHOrARightClick()
	{
		Play p = Play.Run(Start + "key Return\nwait 1\nkey H\nwait 0.5\nlook\nmove 640 130\nwait 0.3\nclick 640 130\nwait 0.3\nlook\n"
			+ "key H\nwait 0.5\nlook\nkey LeftShift UpArrow\nwait 0.5\nlook\nrclick 640 300\nwait 0.5\nlook\n");
		string[][] looks = Looks(p);
		Assert.True(Backlog(looks[0]));
		Assert.Contains(looks[0], l => l.StartsWith("Label 160,87 ") && l.EndsWith("\"AliceMessage\u3000one.\""));
		Assert.Contains(looks[0], l => l.StartsWith("Label 160,217 ") && l.EndsWith("\"Message\u3000two.Second\u3000row.\""));
		Assert.Contains("Audio CreateVoiceScript v001.wav volume 1", looks[1]);
		Assert.False(Backlog(looks[2]));
		Assert.True(Backlog(looks[3]));
		Assert.False(Backlog(looks[4]));
		Assert.True(Says(looks[4], "Message two.\\nSecond row."), "closing neither hides the window nor goes on");
	}

	[Fact]
	public void BacklogOfMoreThanFourLinesOpensOnTheWheelAndScrollsWithUpAndDown()
	{
		string reads = string.Concat(Enumerable.Repeat("key Return\nwait 0.4\n", 7));
		Play p = Play.Run(Start + reads + "wheel 1\nwait 0.3\nlook\nkey UpArrow\nkey UpArrow\nwait 0.2\nlook\nkey DownArrow\nwait 0.2\nlook\n",
			folder: Game(Lines(8)));
		string[][] looks = Looks(p);
		// 8 entries of 130 px in a 640 px view: it opens at the bottom
		Assert.Contains("ScrollView 0,72 1280x640 depth 1 \"0,400\"", looks[0]);
		Assert.Contains(looks[0], l => l.StartsWith("Label 160,597 ") && l.EndsWith("\"Line\u30008.\""));
		Assert.Contains("ScrollView 0,72 1280x640 depth 1 \"0,360\"", looks[1]);
		Assert.Contains("ScrollView 0,72 1280x640 depth 1 \"0,380\"", looks[2]);
	}

	[Fact]
	public void TheStoryPlaysItsMovieAndEnterEndsItAndTheStoryGoesOnToTheEnding()
	{
		Play p = Play.Run(Start + "key Return\nwait 1\nkey Return\nwait 1\nclick 600 300\nwait 3\nkey Return\nwait 2\nkey Return\nwait 2\nkey Return\n"
			+ "wait 0.6\nlook\nkey Return\nwait 1.5\n");
		Assert.Contains("/GameMaterial/video/op.ogv", p.Out);
		Assert.Contains("DrawTexture 0,0 1280x720 depth 4 tex 0x0", p.Look);
		Assert.DoesNotContain(p.Look, l => l.StartsWith("Label 75,540 "));
		string after = p.Out.Substring(p.Out.IndexOf("putEnter1"));
		Assert.Contains("num=41 t=[end]", after);
		Assert.Contains("scene EndingScene", after);
	}

	[Fact]
	public void AMovieEndedByAClickOrByItselfGoesOnToTheVeryNextLine()
	{
		string folder = Game("; test\n*Scene001\n[cpg]\nBefore movie.\n[playmovie storage=\"op\"]\nAfter movie.\n[cpg]\nLast line.\n[s]\n; end\n");
		foreach (string end in new[] { "click 600 300\nwait 1", "wait 1.5" })
		{
			Play p = Play.Run("wait 3\nclick 1000 180\nwait 2\nkey Return\nwait 0.6\n" + end + "\nlook\n", folder: folder);
			Assert.True(Says(p.Look, "After movie."), end);
		}
	}

	[Fact]
	public void EscapeAsksAndYesGoesToTitleWhileNoOrEscapeGoesBackToTheStory()
	{
		Play yes = Play.Run(Start + "key Escape\nwait 0.5\nlook\nmove 520 420\nwait 0.3\nclick 520 420\nwait 2\n");
		Assert.Contains(yes.Look, l => l.StartsWith("Button 460,400 120x40 depth 0 \"1\""));
		Assert.Contains(yes.Look, l => l.StartsWith("Audio CreateVoiceScript sys_ba00"));
		Assert.Contains("scene GameTitle", yes.Out.Substring(yes.Out.IndexOf("scene GameMain")));

		Play no = Play.Run(Start + "key Escape\nwait 0.5\nmove 760 420\nwait 0.3\nclick 760 420\nwait 0.5\nlook\n"
			+ "key Escape\nwait 0.5\nkey Escape\nwait 0.5\nlook\nkey Return\nwait 1\nlook\n");
		string[][] looks = Looks(no);
		for (int i = 0; i < 2; i++)
		{
			Assert.DoesNotContain(looks[i], l => l.Contains(" depth 0 "));
			Assert.True(Says(looks[i], "Message one."), "back where it was " + i);
		}
		Assert.True(Says(looks[2], "Message two.\\nSecond row."), "the story goes on");
		Assert.Equal(1, no.Out.Split('\n').Count(l => l.StartsWith("scene GameMain")));
	}
}
