using System;
using System.IO;
using System.Linq;
using Xunit;
using static Play;

// The stage of the story: backgrounds, characters and sound, run from the title's Start button.
public class StageTests
{
	/// <summary>
	/// Start waits out boot and clicks the title's Start button at 1000,180. Next clicks mid-screen
	/// to turn a page. Both end in a newline because a run is built by joining them.
	/// </summary>
	const string Start = "wait 3\nclick 1000 180\n", Next = "click 640 300\n";

	// A game copy whose story is the given lines (line 0 is never run, the last line is a guard).
	static string Story(params string[] lines)
	{
		return Play.CopyGame("Scenario/main/First.txt", "; story\n" + string.Join("\n", lines) + "\n; guard\n");
	}

	static void Copy(string game, string from, string to)
	{
		string path = Path.Combine(game, "GameMaterial", to);
		// Targets such as rule/ or fgimage/chara01_1/ may need new folders. File.Copy does not
		// overwrite here, so each target must not exist yet.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.Copy(Path.Combine(game, "GameMaterial", from), path);
	}

	// A silent 16-bit mono WAV of the given length.
	static void Wav(string game, string path, int seconds)
	{
		var b = new BinaryWriter(File.Create(Path.Combine(game, "GameMaterial", path)));
		// The file holds 1000 samples a second at 2 bytes each, so 10 seconds give 20000 data
		// bytes.
		int size = seconds * 2000;
		// The RIFF size counts everything after its own 8 bytes: 4 for WAVE, 24 for the fmt chunk
		// and 8 for the data header, which is 36 plus the data.
		b.Write("RIFF".ToCharArray()); b.Write(36 + size); b.Write("WAVEfmt ".ToCharArray());
		// The fmt chunk is 16 bytes long: PCM, one channel, 1000 Hz, 2000 bytes a second, 2 bytes
		// a frame, 16 bits.
		b.Write(16); b.Write((short)1); b.Write((short)1); b.Write(1000); b.Write(2000); b.Write((short)2); b.Write((short)16);
		// All-zero samples are silence.
		b.Write("data".ToCharArray()); b.Write(size); b.Write(new byte[size]);
		// Closing flushes the writer so the file is whole before the run reads it.
		b.Close();
	}

	// Every `look` of the run, in order.
	[Fact]
	public void BackgroundsChangeAfterTheirFlashOrRuleFadeAndAreRecordedInDidCG()
	{
		string game = Story("[cpg]", "[BG file=bg01]", "One.", "[BG file=bg02 rule=R]", "Two.", "[BG file=bg01 rule=R time=300]", "Three.",
			"[CutBG file=white]", "[lbox on]", "Four.", "[CutOff]", "[lbox off]", "[Event file=ev01 movie=false add=true]", "Five.", "[s]");
		// rule=R needs rule/R.png, and a copy of black.png serves.
		Copy(game, "bgimage/black.png", "rule/R.png");
		// ev01 is a copy of bg02, so the event shows bg02's #283830.
		Copy(game, "bgimage/bg02.png", "bgimage/ev01.png");
		Play p = Play.Run(Start + "wait 0.5\nlook\nwait 1.5\nlook\n" + Next + "wait 0.5\nlook\nwait 1.5\nlook\n" + Next + "wait 0.2\nlook\nwait 1\nlook\n"
			+ Next + "wait 0.5\nlook\n" + Next + "wait 0.2\nlook\nwait 1.5\nlook\n", folder: game);
		string[][] looks = Looks(p);
		Assert.Equal(9, looks.Length);
		Assert.True(Has(looks[0], "Image ti2d sprite 1280x720 #000000ff"));		// 閃きの間はまだ黒
		Assert.True(Has(looks[1], "Image ti2d sprite 1280x720 #808080ff") && Has(looks[1], "Label 75,540 1100x150 depth 2 \"One.\""));
		Assert.True(Has(looks[2], "Image ti2d sprite 1280x720 #808080ff") && !Has(looks[2], "Label 75,540"));
		Assert.True(Has(looks[3], "Image ti2d sprite 1280x720 #283830ff") && Has(looks[3], "Label 75,540 1100x150 depth 2 \"Two.\""));
		Assert.True(Has(looks[4], "Image ti2d sprite 1280x720 #283830ff") && !Has(looks[4], "Label 75,540"));
		Assert.True(Has(looks[5], "Image ti2d sprite 1280x720 #808080ff") && Has(looks[5], "Label 75,540 1100x150 depth 2 \"Three.\""));
		Assert.True(Has(looks[6], "Image CutIn2d sprite 1280x720 #ffffffff") && Has(looks[6], "Image ti2d sprite 1280x720 #808080ff"));
		Assert.True(Has(looks[7], "Image ti2d sprite 1280x720 #ffffffff") && Has(looks[7], "Image CutIn2d sprite 1x1 #00000000"));
		Assert.True(Has(looks[8], "Image ti2d sprite 1280x720 #283830ff") && Has(looks[8], "Label 75,540 1100x150 depth 2 \"Five.\""));
		Assert.Contains("geton", p.Out);
		Assert.Contains("getoff", p.Out);
		// Each name appears once, in the order first shown. bg01 was shown twice, and the cut-in
		// and the event are counted too.
		Assert.Equal(new[] { "bg01", "bg02", "white", "ev01" }, p.Save("DidCG").Split('\n', StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal("", p.Err);
	}

	[Fact]
	public void TheFirstBackgroundChangedWhileSkippingShowsAtOnce()
	{
		string game = Story("[cpg]", "One.", "[BG file=bg01]", "Two.", "[s]");
		// Holding LeftControl for a second skips past One. A second later, bg01 must already be at
		// full colour.
		Play p = Play.Run(Start + "wait 1\nhold LeftControl 1\nwait 1\nlook\n", folder: game);
		Assert.True(Has(Looks(p)[0], "Image ti2d sprite 1280x720 #808080ff"));
		Assert.Equal("", p.Err);
	}

	[Fact]
	public void CharactersStandAtTheirPlacesBlinkChangeMoveAndLeave()
	{
		string game = Story("[cpg]", "[FG file=chara01 face=1 pos=C]", "[FG file=chara01 face=2 pos=L]", "[FG file=chara01 face=2 pos=R]",
			"[FG file=chara01 face=2 pos=LL]", "[FG file=chara01 face=2 pos=RR]", "One.",
			"[FG file=chara02 face=1 pos=C]", "[FO pos=L]", "[t_move pos=C mj]", "Two.", "[FO pos=ALL]", "Three.", "[s]");
		// Face 1 is the thumbnail (160x90 #808080) and face 2 is bg02 (1280x720 #283830), so a
		// look tells the faces apart by size.
		Copy(game, "Thumbnail/cg01_t.png", "fgimage/chara01_1/1.png");
		File.WriteAllText(Path.Combine(game, "GameMaterial/fgimage/chara01_1/0.txt"), "10\n20\n");
		Copy(game, "bgimage/bg02.png", "fgimage/chara01_1/2.png");			// 3.png は無い: 1 で代わる
		Copy(game, "bgimage/white.png", "fgimage/chara02.png");
		// Sixty looks 50 ms apart sample the first page for 3 s to catch a blink. The next two
		// pages get one look each, 62 in all.
		Play p = Play.Run(Start + string.Concat(Enumerable.Repeat("wait 0.05\nlook\n", 60)) + Next + "wait 1\nlook\n" + Next + "wait 1\nlook\n", folder: game);
		string[][] looks = Looks(p);
		// looks[59] is the last sample of the first page.
		foreach (string at in new[] { "C", "L", "R", "LL", "RR" })
			Assert.True(Has(looks[59], "Image chara" + at + " body sprite 400x600 #c8a0a0ff alpha 1"), at);
		Assert.Contains(looks.Take(60), l => Has(l, "Image charaC face sprite 160x90 #808080ff alpha 1"));
		Assert.Contains(looks.Take(60), l => Has(l, "Image charaC face sprite 1280x720 #283830ff alpha 1"));	// 目パチ
		// At no sample does the face go blank.
		Assert.DoesNotContain(looks.Take(60), l => Has(l, "Image charaC face sprite 1x1"));
		// chara02 took the centre from chara01, and [FO pos=L] cleared only the left.
		Assert.True(Has(looks[60], "Image charaC body sprite 1280x720 #ffffffff alpha 1") && !Has(looks[60], "Image charaL "));
		Assert.True(Has(looks[60], "Image charaR body") && Has(looks[60], "Image charaLL body") && Has(looks[60], "Image charaRR body"));
		Assert.Contains("type=mj", p.Out);
		// [FO pos=ALL] clears every place.
		Assert.False(Has(looks[61], "Image chara"));
		Assert.True(Has(looks[61], "Label 75,540 1100x150 depth 2 \"Three.\""));
		Assert.Equal("", p.Err);
	}

	[Fact]
	public void SoundPlaysLoopsFadesAndStopsAtTheSettingsVolumes()
	{
		string game = Story("[cpg]", "[plbgm file=bgm01]", "[psl file=se01]", "[ps file=long]", "One.", "[stse]", "Two.", "[stsel]",
			"[pv file=long]", "Three.", "Four.", "[feedoutbgm]", "Five.", "[plbgm file=bgm02]", "Six.", "[stbgm]", "Seven.", "[s]");
		// Ten seconds keeps the sound effect and the voice playing through the later looks.
		Wav(game, "se/long.wav", 10);
		Wav(game, "voice/long.wav", 10);
		// ボイス中 BGM を下げる, ページを変えてもボイスを止めない (この設定の値の向きはコードが決める)
		string home = HomeWith("SystemData", "True\nTrue\n2\n2\nFalse\nTrue\nTrue\n0.5\n0.4\n0.3\nFalse\nFalse\nFalse\n");
		Play p = Play.Run(Start + "wait 3\nlook\n" + Next + "wait 1\nlook\nwait 1\nlook\n" + Next + "wait 1\nlook\n" + Next + "wait 1\nlook\n"
			+ Next + "wait 0.5\nlook\nwait 2\nlook\n" + Next + "wait 0.5\nlook\n" + Next + "wait 0.5\nlook\n", home, game);
		string[][] looks = Looks(p);
		// As these asserts show, the SystemData values 0.5, 0.4 and 0.3 become the BGM,
		// sound-effect and voice volumes.
		Assert.Equal(new[] { "Audio CreateSoundScript bgm01.wav volume 0.5", "Audio CreateSeScript long.wav volume 0.4", "Audio CreateLoopSeScript se01.wav volume 0.4" },
			looks[0].Where(l => l.StartsWith("Audio ")));
		// [stse] stops the one-shot effect but not the loop.
		Assert.Equal(new[] { "Audio CreateSoundScript bgm01.wav volume 0.5", "Audio CreateLoopSeScript se01.wav volume 0.4" }, looks[1].Where(l => l.StartsWith("Audio ")));
		Assert.Equal(looks[1].Where(l => l.StartsWith("Audio ")), looks[2].Where(l => l.StartsWith("Audio ")));
		// Under the voice the BGM drops from 0.5 to 0.13, and [stsel] has stopped the loop.
		Assert.Equal(new[] { "Audio CreateSoundScript bgm01.wav volume 0.13", "Audio CreateVoiceScript long.wav volume 0.3" }, looks[3].Where(l => l.StartsWith("Audio ")));
		Assert.Contains("Audio CreateVoiceScript long.wav volume 0.3", looks[4]);
		// Parsing with the invariant culture reads the dot in a value such as 0.13 in any locale.
		float fading = float.Parse(looks[5].Single(l => l.StartsWith("Audio CreateSoundScript bgm01.wav")).Split(' ').Last(), System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(fading, 0.2f, 0.45f);								// 2 秒で 0.5 から 0 へ
		Assert.DoesNotContain(looks[6], l => l.StartsWith("Audio CreateSoundScript"));
		Assert.Contains(looks[7], l => l.StartsWith("Audio CreateSoundScript bgm02.wav"));
		Assert.DoesNotContain(looks[8], l => l.StartsWith("Audio CreateSoundScript"));
		Assert.Equal("", p.Err);
	}

	[Fact]
	public void WithTheDefaultSettingsTheVoiceStopsAtTheNextPageAndTheBgmStaysUp()
	{
		string game = Story("[cpg]", "[plbgm file=bgm01]", "[pv file=long]", "One.", "Two.", "[s]");
		Wav(game, "voice/long.wav", 10);
		Play p = Play.Run(Start + "wait 1\nlook\n" + Next + "wait 0.5\nlook\n", folder: game);
		string[][] looks = Looks(p);
		// With the defaults, the BGM is 0.7 and the voice 1, and the BGM stays at 0.7 under the
		// voice.
		Assert.Equal(new[] { "Audio CreateSoundScript bgm01.wav volume 0.7", "Audio CreateVoiceScript long.wav volume 1" }, looks[0].Where(l => l.StartsWith("Audio ")));
		Assert.Equal(new[] { "Audio CreateSoundScript bgm01.wav volume 0.7" }, looks[1].Where(l => l.StartsWith("Audio ")));
	}

	[Fact]
	public void MissingPicturesAndSoundsLeaveTheStoryRunningAndDidCGKeepsEachNameOnce()
	{
		string game = Story("[cpg]", "[BG file=bg01]", "[BG file=nosuch]", "[FG file=nobody face=1 pos=C]", "[plbgm file=nosound]", "[ps file=nosound]",
			"[pv file=nosound]", "One.", "[BG file=bg01]", "Two.", "[s]");
		Play p = Play.Run(Start + "wait 2\nlook\n" + Next + "wait 2\nlook\n", folder: game);
		string[][] looks = Looks(p);
		// A missing picture leaves a 1x1 clear sprite in its place.
		Assert.True(Has(looks[0], "Image ti2d sprite 1x1 #00000000") && Has(looks[0], "Image charaC body sprite 1x1 #00000000"));
		Assert.True(Has(looks[0], "Label 75,540 1100x150 depth 2 \"One.\""));
		// Missing sounds make no audio line at all.
		Assert.DoesNotContain(looks[0], l => l.StartsWith("Audio "));
		Assert.True(Has(looks[1], "Image ti2d sprite 1280x720 #808080ff") && Has(looks[1], "Label 75,540 1100x150 depth 2 \"Two.\""));
		// A missing background name is still recorded, and bg01, shown twice, is listed once.
		Assert.Equal(new[] { "bg01", "nosuch" }, p.Save("DidCG").Split('\n', StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal("", p.Err);
	}
}
