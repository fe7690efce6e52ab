using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

// Runs the game as a user does: the start with a command script on standard input, HOME at a fresh folder.
public sealed class Play
{
	public string Home, Folder, Out, Err;

	public static string Root { get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Source()), "../..")); } }
	static string Source([CallerFilePath] string path = "") { return path; }

	public static string NewFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	// A copy of the game folder whose data a test may change: pairs of a path in GameMaterial and its new text.
	public static string CopyGame(params string[] pathsAndTexts)
	{
		string folder = NewFolder(), from = Path.Combine(Root, "GameMaterial");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(folder, "GameMaterial", Path.GetRelativePath(from, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		for (int i = 0; i + 1 < pathsAndTexts.Length; i += 2)
		{
			string to = Path.Combine(folder, "GameMaterial", pathsAndTexts[i]);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.WriteAllText(to, pathsAndTexts[i + 1]);
		}
		return folder;
	}

	public string SaveData { get { return Path.Combine(Home, "AppData/Local/Brand/Title/GameMaterial/SaveData"); } }

	// A fresh HOME whose save folder holds one file.
	public static string HomeWith(string file, string text)
	{
		var play = new Play { Home = NewFolder() };
		Directory.CreateDirectory(play.SaveData);
		File.WriteAllText(Path.Combine(play.SaveData, file), text);
		return play.Home;
	}
	public string Save(string name) { return File.ReadAllText(Path.Combine(SaveData, name)); }

	public static Play Run(string commands, string home = null, string folder = null)
	{
		var play = new Play { Home = home ?? NewFolder(), Folder = folder ?? Root };
		var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		start.ArgumentList.Add(play.Folder);
		start.Environment["HOME"] = play.Home;
		start.Environment.Remove("XDG_CONFIG_HOME");
		using (Process p = Process.Start(start))
		{
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace("\r", ""));
			p.StandardInput.Close();
			Assert.True(p.WaitForExit(120000), "the game did not stop");
			play.Out = output.Result;
			play.Err = err.Result;
		}
		return play;
	}

	// Every `look` of the run, in order.
	public static string[][] Looks(Play p)
	{
		string[] lines = p.Out.Split('\n');
		return Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith("Screen "))
			.Select(i => lines.Skip(i).TakeWhile((l, n) => n == 0 || !l.StartsWith("Screen ")).ToArray()).ToArray();
	}

	// The lines of the last `look`.
	public string[] Look { get { return Looks(this).LastOrDefault() ?? new string[0]; } }

	public static bool Has(string[] look, string start) { return look.Any(l => l.StartsWith(start)); }

	public bool Shows(string start) { return Has(Look, start); }
}
