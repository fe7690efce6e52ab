using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using static Play;

// The story (issue 3): a new game from the title to the ending.
public class StoryTests
{
	// From boot to the story's first line; the shipped story's first [BG] takes a further second.
	const string Start = "wait 3\nclick 1000 180\nwait 1.5\n", Shipped = Start + "wait 1\n";

	// The text of the message window (its main label at 75,540) in a look, or null when the window is not drawn.
	static string Message(string[] look)
	{
		string l = look.FirstOrDefault(x => x.StartsWith("Label 75,540 "));
		// For "Message two.\nSecond row." this gives two rows joined by a real newline. Full-width
		// spaces become plain ones.
		return l == null ? null : l.Substring(l.IndexOf('"') + 1).TrimEnd('"').Replace("\\n", "\n").Replace('　', ' ');
	}

	/// <summary>
	/// This is the speaker's name label. When it is absent, no name is shown.
	/// </summary>
	static bool Named(string[] look, string name) { return look.Contains("Label 50,476 240x44 depth 2 \"" + name + "\""); }

	/// <summary>
	/// Drops a byte order mark and the header line, so read[i] matches line i of the scenario, as
	/// the count check below bears out.
	/// </summary>
	static string[] Flags(Play p, string path) { return p.Save(path).TrimStart('\uFEFF').Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray(); }

	// Job 1: the shipped story's first lines: name, typing, a click shows the whole line, wheel and Enter go on; Histry.
	[Fact]
	public void NewGameShowsTheFirstLineTypesItOutAndRecordsTheLinesRead()
	{
		// The wheel turns the first page. The click at 600,100 lands while the second line types,
		// and Return turns the next page.
		Play p = Play.Run(Shipped + "look\nwheel -1\nwait 0.1\nlook\nclick 600 100\nwait 0.05\nlook\nkey Return\nwait 0.5\nlook\n");
		string[][] looks = Looks(p);
		Assert.Equal("Message one.", Message(looks[0]));
		Assert.True(Named(looks[0], "Alice"));
		string typing = Message(looks[1]);
		// Caught mid-typing, the text has more than 2 and fewer than 15 letters and is a prefix of
		// the full line.
		Assert.True(typing.Length > 2 && typing.Length < 15 && "Message two.\nSecond row.".StartsWith(typing), typing);
		Assert.Equal("Message two.\nSecond row.", Message(looks[2]));
		Assert.Equal("Choose one.", Message(looks[3]));
		Assert.False(Named(looks[3], "Alice"));
		string[] read = Flags(p, "Histry/main/First");
		// There is one entry per scenario line.
		Assert.Equal(File.ReadAllLines(Path.Combine(Play.Root, "GameMaterial/Scenario/main/First.txt")).Length, read.Length);
		// 1 marks a line read and 0 a line never reached.
		Assert.Equal("1", read[8]);   // Message one.
		Assert.Equal("1", read[14]);  // Choose one.
		Assert.Equal("0", read[23]);  // You chose A.
	}

	// Job 2: the shipped choice; a click on the window does not pass it; A by mouse, B by Down Down Enter.
	[Fact]
	public void ChoicesGoOnFromTheChosenLabelByMouseOrKeys()
	{
		const string ToChoice = "click 600 100\nwait 0.5\nclick 600 100\nwait 0.5\nclick 600 100\nwait 0.5\n";
		// The click at 600,600 on the window must not pass the choice. 640,245 falls in Choice A,
		// whose button spans y 230 to 260.
		Play p = Play.Run(Shipped + ToChoice + "click 600 600\nwait 0.5\nlook\nclick 640 245\nwait 0.5\nlook\n");
		string[][] looks = Looks(p);
		Assert.Equal("Choose one.", Message(looks[0]));
		Assert.Contains("Button 350,230 580x30 depth 2 \"Choice A tip 11\"", looks[0]);
		Assert.Contains("Button 350,280 580x30 depth 2 \"Choice B tip 12\"", looks[0]);
		Assert.Equal("You chose A.", Message(looks[1]));

		// This takes the same road by keys alone. Two DownArrows land on the second choice.
		p = Play.Run("wait 3\nkey DownArrow\nwait 0.2\nkey Return\nwait 2.5\nkey Return\nwait 0.5\nkey Return\nwait 0.5\nkey Return\nwait 0.5\n"
			+ "key DownArrow\nwait 0.1\nkey DownArrow\nwait 0.1\nkey Return\nwait 0.5\nlook\n");
		Assert.Equal("You chose B.", Message(p.Look));
	}

	// Job 3: jumps in and across files, variables with if, ending flags with clif, compare3, wait, cpg and OnMes.
	[Fact]
	public void StoryFlowCommandsBranchJumpAndWait()
	{
		// v goes 1, 2, 1, so "bad if" is skipped and the jump to *A passes "bad jump". CLF holds
		// only "seen", so only the second [clif] runs, setting a=1, b=2, c=3.
		string game = Play.CopyGame("Scenario/main/First.txt",
			"; flow\n[cpg]\n[eval exp=\"v=1\"]\n[if exp=\"v == 1\"]\n[eval exp=\"v+=1\"]\n[endif]\n[if exp=\"v == 1\"]\nbad if\n[endif]\n"
			+ "[eval exp=\"v-=1\"]\n[if exp=\"v == 1\"]\n[jump target=*A]\n[endif]\nbad jump\n*A\n"
			+ "[clif name=never]\nbad clif\n[endif]\n[clif name=seen]\n[eval exp=\"a=1\"]\n[eval exp=\"b=2\"]\n[eval exp=\"c=3\"]\n[endif]\n"
			+ "[compare3 a b c]\nbad compare a\n[com1]\nbad compare b\n[com2]\n[OnName name=Alice]\nOne.\n[cpg]\n[wait time=60000]\nTwo.\n"
			+ "[wait time=300]\n[OnMes]\nThree.\n[jump storage=Second]\nbad storage\n*back\nFive.\n[jump storage=Second target=*six]\n[s]\n; guard\n",
			"Scenario/main/Second.txt", "; second\n[cpg]\nFour.\n[jump storage=First target=*back]\n*six\n[cpg]\nSix.\n[s]\n; guard\n");
		// HomeWith puts "seen" in CLF before boot.
		Play p = Play.Run(Start + "look\nclick 600 100\nwait 0.5\nlook\nclick 600 100\nwait 0.5\nlook\nclick 600 100\nwait 1\nlook\n"
			+ "click 600 100\nwait 0.5\nlook\nclick 600 100\nwait 0.5\nlook\nclick 600 100\nwait 0.5\nlook\n", HomeWith("CLF", "seen\n"), game);
		string[][] looks = Looks(p);
		Assert.Equal("One.", Message(looks[0]));
		Assert.True(Named(looks[0], "Alice"));
		Assert.Null(Message(looks[1]));                 // waiting: the window is hidden
		Assert.Equal("Two.", Message(looks[2]));        // the click skipped the minute's wait
		Assert.False(Named(looks[2], "Alice"));
		Assert.Equal("Three.", Message(looks[3]));      // [OnMes] brought the window back after the wait
		Assert.Equal("Four.", Message(looks[4]));
		Assert.Equal("Five.", Message(looks[5]));
		Assert.Equal("Six.", Message(looks[6]));
		// No line containing "bad" was ever shown.
		Assert.DoesNotContain("t=bad", p.Out);
	}

	// Job 4: postitle's another0 shows the title_first button, which plays Scenario/0.
	[Fact]
	public void AnotherStoryButtonStartsTheScenarioOfFolder0()
	{
		// another0 places the title_first button at 600,600, and the click at 700,630 falls inside
		// its 300x70.
		string game = Play.CopyGame("system/postitle", "another0 600 600 title\n",
			"Scenario/0/First.txt", "; another\n[cpg]\nAnother story.\n[s]\n; guard\n");
		string titles = Path.Combine(game, "GameMaterial/titleimage/");
		// The title_first pictures are copies of the start button's.
		File.Copy(titles + "title_start.png", titles + "title_first.png");
		File.Copy(titles + "title_start_on.png", titles + "title_first_on.png");
		Play p = Play.Run("wait 3\nlook\nclick 700 630\nwait 1.5\nlook\n", folder: game);
		Assert.Contains("Button 600,600 300x70 depth 3 \"11\" tex 300x70 #506090ff", Looks(p)[0]);
		Assert.Equal("Another story.", Message(p.Look));
		Assert.Contains("Scenario/0/First.txt", p.Out);
		// Index 2 is "Another story.", the third line of that file.
		Assert.Equal("1", Flags(p, "Histry/0/First")[2]);
	}

	// Job 5: the shipped story's [end]: ending images with the ending BGM, click goes on, right-click skips, then the title.
	[Fact]
	public void EndOfTheStoryPlaysTheEndingAndReturnsToTheTitle()
	{
		// Three clicks reach the choice and 640,245 picks A. Clicks then run to "The end.", and
		// the right-click skips the rest of the ending.
		Play p = Play.Run(Shipped + "click 600 100\nwait 0.5\nclick 600 100\nwait 0.5\nclick 600 100\nwait 0.5\nclick 640 245\nwait 0.5\n"
			+ "click 600 100\nwait 2\nclick 600 100\nwait 0.5\nlook\nclick 600 100\nwait 3\nlook\nclick 600 100\nwait 0.5\nlook\n"
			+ "rclick 600 100\nwait 0.3\nclick 600 100\nwait 4\nlook\n");
		string[][] looks = Looks(p);
		Assert.Equal("The end.", Message(looks[0]));
		Assert.Contains("Label 0,0 1280x720 depth 0 tex 1280x720 #303040ff", looks[1]);   // ed01
		Assert.Contains("Audio CreateSoundScript bgm_ending.wav volume 0.7", looks[1]);
		Assert.Contains("Label 0,0 1280x720 depth 0 tex 1280x720 #283830ff", looks[2]);   // ed02
		Assert.Contains("Audio CreateSoundScript bgm_title.wav volume 0.7", looks[3]);
		Assert.Contains(looks[3], l => l.StartsWith("Button 936,149 300x70 depth 3 \"1\""));
		Assert.Equal(new[] { "Boot", "GameTitle", "GameMain", "EndingScene", "GameTitle" }, p.Out.Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6)));
	}

	// Job 6: no plain scenario: First.dsm (AES from the code's password and salt, Base64) is read; a .psm image is its PNG.
	[Fact]
	public void EncryptedScenarioAndImageAreRead()
	{
		string game = Play.CopyGame("Scenario/main/First.dsm", Encrypt("; secret\n[cpg]\n[BG file=bg02]\nSecret line.\n[s]\n; guard\n"));
		string bg = Path.Combine(game, "GameMaterial/bgimage/bg02");
		byte[] png = File.ReadAllBytes(bg + ".png");
		// The .psm is the PNG with its first byte raised by 100, so a PNG's leading 137 becomes
		// 237.
		png[0] += 100;
		File.WriteAllBytes(bg + ".psm", png);
		File.Delete(bg + ".png");
		// With the plain files gone, only the .psm and the .dsm can serve.
		File.Delete(Path.Combine(game, "GameMaterial/Scenario/main/First.txt"));
		Play p = Play.Run(Start + "wait 2\nlook\n", folder: game);
		Assert.Equal("Secret line.", Message(p.Look));
		Assert.Contains("Image ti2d sprite 1280x720 #283830ff alpha 1", p.Look);
	}

	// A story straight in Scenario/ is read, and its last line [s] stops it; [Event] with only file and type shows its image;
	// a SystemButton line without a value is passed over.
	[Fact]
	public void StoryInTheScenarioFolderIsReadToItsLastLineAndShowsAnEvent()
	{
		string game = Play.CopyGame("Scenario/First.txt", "; direct\n[cpg]\n[Event file=bg02 type=temp]\nEvent shown.\n[cpg]\nLast line.\n[s]\n",
			"system/SystemButton", "Auto = 5\nSkip\n");
		// Without main/First.txt, the story must come from Scenario/ itself.
		File.Delete(Path.Combine(game, "GameMaterial/Scenario/main/First.txt"));
		Play p = Play.Run(Start + "wait 1\nlook\nclick 600 100\nwait 0.5\nlook\nclick 600 100\nwait 0.5\nlook\n", folder: game);
		string[][] looks = Looks(p);
		Assert.Equal("Event shown.", Message(looks[0]));
		Assert.Contains("Image ti2d sprite 1280x720 #283830ff alpha 1", looks[0]);
		Assert.Equal("Last line.", Message(looks[1]));
		// Past the last line's [s], a click leaves no window drawn.
		Assert.Null(Message(looks[2]));
		Assert.Equal("", p.Err);
	}

	// After a load from the title, [compare3] on a variable not yet set counts it as 0.
	[Fact]
	public void LoadedStoryComparesAVariableNotYetSet()
	{
		string game = Play.CopyGame("Scenario/main/First.txt", "; top\n[cpg]\n[eval exp=\"a=2\"]\n[eval exp=\"b=1\"]\nLine A.\n[cpg]\n"
			+ "[compare3 a b c ]\nCompared.\n[com1]\n[com2]\n[s]\n; guard\n");
		string save = "savedata 1\nmain First 4\nBG black black\nFGC empty empty\nFGLL empty empty\nFGRR empty empty\nFGL empty empty\n"
			+ "FGR empty empty\nbgm empty\nse empty\nvoice empty\nname empty\nnowtext Line　A.\ncutinname empty\nflag000 a 2\nflag001 b 1\n";
		Play p = Play.Run("wait 2\nclick 1000 270\nwait 2\nclick 640 177\nwait 1\nclick 520 420\nwait 2\nlook\nclick 640 300\nwait 1\nlook\n",
			HomeWith("savedata01d", save), game);
		string[][] looks = Looks(p);
		Assert.Equal("Line A.", Message(looks[0]));
		Assert.Equal("Compared.", Message(looks[1]));
		Assert.Equal("", p.Err);
	}

	// The scheme of LoadScenarioScript.DecryptString, run the other way.
	static string Encrypt(string text)
	{
#pragma warning disable SYSLIB0022, SYSLIB0060
		RijndaelManaged rijndael = new RijndaelManaged();
		var derive = new Rfc2898DeriveBytes("PASSWORD_PLACEHOLDER", Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));
#pragma warning restore SYSLIB0022, SYSLIB0060
		// The count must be set before the first GetBytes.
		derive.IterationCount = 1000;
		// The key comes first and the IV next from one derived stream, and the reading side must
		// take them in the same order. RijndaelManaged's defaults give a 32-byte key and a 16-byte
		// IV.
		rijndael.Key = derive.GetBytes(rijndael.KeySize / 8);
		rijndael.IV = derive.GetBytes(rijndael.BlockSize / 8);
		byte[] plain = Encoding.UTF8.GetBytes(text);
		using (ICryptoTransform enc = rijndael.CreateEncryptor())
			return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
	}

	// Three and five choices: as many buttons, each at its own place, going on from its own label.
	[Fact]
	public void ThreeAndFiveChoicesEachGoToTheirLabel()
	{
		// *t1 and *t2 fall through to "bad", so only T three may be picked.
		string game = Play.CopyGame("Scenario/main/First.txt",
			"; choices\n[cpg]\nPick of three.\n[SQ]\n[link target=\"*t1\"]\nT one\n[link target=\"*t2\"]\nT two\n[link target=\"*t3\"]\nT three\n[s]\n"
			+ "*t1\n*t2\n[cpg]\nbad\n*t3\n[cpg]\nPick of five.\n[SQ]\n[link target=\"*f1\"]\nF1\n[link target=\"*f2\"]\nF2\n[link target=\"*f3\"]\nF3\n"
			+ "[link target=\"*f4\"]\nF4\n[link target=\"*f5\"]\nF5\n[s]\n*f1\n*f2\n*f3\n*f4\n[cpg]\nbad\n*f5\n[cpg]\nFifth.\n[s]\n; guard\n");
		// 640,315 falls in T three (y 300 to 330), and 640,350 falls in F5 (y 335 to 365).
		Play p = Play.Run(Start + "click 600 100\nwait 0.5\nlook\nclick 640 315\nwait 0.5\nclick 600 100\nwait 0.5\nlook\nclick 640 350\nwait 0.5\nlook\n", folder: game);
		string[][] looks = Looks(p);
		// Three buttons stand 50 px apart from y 200.
		Assert.Equal(new[] { "Button 350,200 580x30 depth 2 \"T one tip 11\"", "Button 350,250 580x30 depth 2 \"T two tip 12\"",
			"Button 350,300 580x30 depth 2 \"T three tip 13\"" }, looks[0].Where(l => l.StartsWith("Button 350,")));
		// Five buttons stand 35 px apart from y 195. Part 2 of the split is the y.
		Assert.Equal(new[] { 195, 230, 265, 300, 335 }, looks[1].Where(l => l.StartsWith("Button 350,")).Select(l => int.Parse(l.Split(' ', ',')[2])));
		Assert.Equal("Fifth.", Message(looks[2]));
		Assert.DoesNotContain("t=bad", p.Out);
	}

	// Text speed 1 (SystemData) types at half the default rate; a long line wraps every 29 characters.
	[Fact]
	public void TextSpeedSettingAndLongLinesWrap()
	{
		string game = Play.CopyGame("Scenario/main/First.txt",
			"; text\n[cpg]\nFirst.\nABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789\n[s]\n; guard\n");
		Play p = Play.Run(Start + "click 600 100\nwait 0.3\nlook\nwait 2\nlook\n", HomeWith("SystemData", "True\nTrue\n1\n2\nTrue\nFalse\nTrue\n0.7\n1\n1\nFalse\nFalse\nFalse\n"), game);
		string[][] looks = Looks(p);
		Assert.InRange(Message(looks[0]).Length, 7, 13);   // 20 frames at one letter per 30 ms
		// The 62 letters wrap as 29, 29 and 4.
		Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXYZabc\ndefghijklmnopqrstuvwxyz012345\n6789", Message(looks[1]));
	}

	// [Ending_SetUp] adds its flag to CLF and plays the ending; with the flag set, [clif] takes the [badend] road to the title.
	[Fact]
	public void EndingFlagsDecideClifAndBadendReturnsToTheTitle()
	{
		string game = Play.CopyGame("Scenario/main/First.txt",
			"; endings\n[cpg]\n[clif name=good]\nBad road.\n[badend]\n[s]\n[endif]\nGood road.\n[Ending_SetUp name=good]\n[s]\n; guard\n");
		// The first new game finds no good flag. After the ending and a new game from the title,
		// the flag sends the story down the bad road.
		Play p = Play.Run(Start + "look\nclick 600 100\nwait 2\nrclick 600 100\nwait 0.3\nclick 600 100\nwait 4\nclick 1000 180\nwait 1.5\nlook\nclick 600 100\nwait 2\n", folder: game);
		string[][] looks = Looks(p);
		Assert.Equal("Good road.", Message(looks[0]));
		Assert.Equal("Bad road.", Message(looks[1]));
		// CLF holds only that flag.
		Assert.Equal("good", p.Save("CLF").TrimStart('\uFEFF').Trim());
		Assert.Equal(new[] { "Boot", "GameTitle", "GameMain", "EndingScene", "GameTitle", "GameMain", "GameTitle" },
			p.Out.Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6)));
	}
}
