// The start: does the Unity player's part on the stand-in engine. It holds the scene table (the objects of each
// scene, in the order they run, with their Inspector wiring), builds the boot scene and runs frames from the
// commands read on standard input (README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register fills Engine.Scenes with one builder per scene; Main loads Boot and turns each input
/// line into input and frames.
/// </summary>
public static class Program
{
	static GameObject Make(string name, string tag = "Untagged")
	{
		return new GameObject(name) { tag = tag };
	}

	/// <summary>
	/// Each call makes a new GameObject holding only this component, so every script in a scene
	/// sits on its own object.
	/// </summary>
	static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
	{
		return Make(name, tag).AddComponent<T>();
	}

	// Inspector の値を入れてから有効にする (Awake はその時)
	static void Wired<T>(string name, Action<T> wire, string tag = "Untagged") where T : Component, new()
	{
		GameObject go = Make(name, tag);
		// The object is switched off before the component is added and on again only after wire
		// has run; keep this order so the fields are set before the component first runs.
		go.SetActive(false);
		wire(go.AddComponent<T>());
		go.SetActive(true);
	}

	static void Camera() { Add<Camera>("Main Camera", "MainCamera"); }

	/// <summary>
	/// Menu scenes share the information and clickable-map objects; the screen's own script comes
	/// last, named after its type.
	/// </summary>
	static void Menu<T>() where T : Component, new()
	{
		Add<InformationScript>("InformationScript");
		Add<ClickableMapScript>("ClickableMapScript");
		Add<T>(typeof(T).Name);
	}

	// UI の Image とその RectTransform
	static Image Ui(string name, out RectTransform rect)
	{
		GameObject go = Make(name);
		rect = go.AddComponent<RectTransform>();
		return go.AddComponent<Image>();
	}

	static T AudioObject<T>() where T : Component, new()
	{
		GameObject go = Make(typeof(T).Name);
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	static void Register()
	{
		// Each builder runs in Engine.LoadScene after the objects not marked keep have been
		// removed.
		Engine.Scenes["Boot"] = () =>
		{
			Add<FirstScript>("FirstScript");
			Add<QSaveQLoadScript>("QSaveQLoadScript");
			AudioObject<CreateSoundScript>();
			AudioObject<CreateSeScript>();
			AudioObject<CreateLoopSeScript>();
			AudioObject<CreateVoiceScript>();
			Add<TexFadeScript>("TexFadeScript");
		};
		Engine.Scenes["GameTitle"] = () =>
		{
			Camera();
			Add<InformationScript>("InformationScript");
			Add<ClickableMapScript>("ClickableMapScript");
			Add<TitleMovie>("TitleMovie");
			Add<TitleScript>("TitleScript");
		};
		Engine.Scenes["GameMain"] = () =>
		{
			Camera();
			Add<QSaveQLoadScript>("QSaveQLoadScript");
			Add<LoadScenarioScript>("LoadScenarioScript");
			Add<FadeCamera>("FadeCamera");
			Image ti2d = Ui("ti2d", out _), cutIn = Ui("CutIn2d", out _);
			RectTransform panel, lb1, lb2;
			Ui("PanelRock", out panel);
			Ui("LBtran1", out lb1);
			Ui("LBtran2", out lb2);
			CanvasScaler scaler = Add<CanvasScaler>("Canvas");
			Texture2D clear = new Texture2D(1, 1);
			clear.SetPixel(0, 0, Color.clear);
			Wired<Sprite2DBGImageScript>("Sprite2DBGImageScript", bgs =>
			{
				bgs.ti2d = ti2d; bgs.CutIn2d = cutIn; bgs.clear = clear;
				bgs.PanelRock = panel; bgs.LBtran1 = lb1; bgs.LBtran2 = lb2; bgs.ThisBG = scaler;
			});
			// The third argument gives each position's object a tag equal to its name.
			foreach (string pos in new[] { "charaC", "charaLL", "charaRR", "charaL", "charaR" })
				Wired<Sprite2DTestScript>(pos, fg =>
				{
					fg.sr_body = Ui(pos + " body", out fg.rc_body);
					fg.sr_face = Ui(pos + " face", out fg.rc_face);
					fg.er_body = Ui(pos + " body2", out fg.ec_body);
					fg.er_face = Ui(pos + " face2", out fg.ec_face);
					fg.eye_num = 3;
				}, pos);
			Add<CreateDialogScript>("CreateDialogScript");
			Add<CreateScrollViewGUIScript>("CreateScrollViewGUIScript");
			Add<InformationScript>("InformationScript");
			Add<ClickableMapScript>("ClickableMapScript");
			Wired<CreateMessageWindowGUIScript>("CreateMessageWindowGUIScript", cmw =>
			{
				// Three SpriteRenderers, sr0 to sr2, each on its own object, made while the window
				// object is still inactive.
				cmw.sr = Enumerable.Range(0, 3).Select(i => Add<SpriteRenderer>("sr" + i)).ToArray();
				cmw.show_msg_window = true;
			});
		};
		Engine.Scenes["SaveScene"] = () => Menu<SaveScript>();
		Engine.Scenes["LoadScene"] = () => Menu<LoadScript>();
		Engine.Scenes["GameConfig"] = () => { Camera(); Menu<ConfigScript>(); };
		Engine.Scenes["CGMode"] = () => Menu<CGModeScript>();
		Engine.Scenes["SceneMode"] = () => Menu<SceneModeScript>();
		Engine.Scenes["SoundMode"] = () => Menu<SoundModeScript>();
		Engine.Scenes["EndingScene"] = () => Add<EndingScript>("EndingScript");
	}

	static string GameFolder(string[] args)
	{
		// The first argument wins; otherwise the parents of the working directory, then of the
		// program's folder, are tried, and the first that holds GameMaterial is used (run from
		// game/bin/Debug, it finds game).
		if (args.Length > 0) return args[0];
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "GameMaterial"))) return d.FullName;
		return Directory.GetCurrentDirectory();
	}

	static void Frames(float seconds)
	{
		// At 60 frames a second, rounded: wait 2 runs 120 frames, wait 0.1 runs six; a quit stops
		// early.
		for (int i = (int)Math.Round(seconds * 60); i > 0 && !Engine.Quitting; i--) Engine.Frame();
	}

	static KeyCode Key(string name)
	{
		// Throws on a name that isn't a KeyCode, hence the Known checks before each use.
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	// KeyCode の名前か (違えば知らせる)
	static bool Known(string name)
	{
		// IsDefined also turns away a number such as 500, which TryParse accepts.
		if (Enum.TryParse(name, true, out KeyCode k) && Enum.IsDefined(typeof(KeyCode), k)) return true;
		Console.Error.WriteLine("unknown key: " + name);
		return false;
	}

	public static void Main(string[] args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.GameFolder = GameFolder(args);
		// Windows ではいつもある AppData の置き場 (保存先はその隣)
		Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify));
		Register();
		Engine.LoadScene("Boot");
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
		{
			// Text after # is dropped, so 'click 10 20 # ok' gives click, 10, 20; blank lines are
			// skipped.
			string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
			switch (w[0])
			{
				case "wait": Frames(F(1)); break;
				case "move": Input.Move(F(1), F(2)); Engine.Frame(); break;
				case "click":
				case "rclick":
					// Press and release get a frame each, so scripts see the button go down, then
					// up; Input.EndFrame clears both flags after each frame.
					int b = w[0] == "click" ? 0 : 1;
					Input.Move(F(1), F(2));
					Input.MousePress(b); Engine.Frame();
					Input.MouseRelease(b); Engine.Frame();
					break;
				case "key":
					// All names are checked before any is pressed, so one bad name sends nothing;
					// the keys go down together and come up together a frame later.
					if (!w.Skip(1).All(Known)) break;
					foreach (string k in w.Skip(1)) Input.Press(Key(k));
					Engine.Frame();
					foreach (string k in w.Skip(1)) Input.Release(Key(k));
					Engine.Frame();
					break;
				case "hold":
					if (!Known(w[1])) break;
					// GetKeyDown is true only in the first of the held frames.
					Input.Press(Key(w[1]));
					Frames(F(2));
					Input.Release(Key(w[1]));
					Engine.Frame();
					break;
				case "wheel": Input.Wheel(F(1)); Engine.Frame(); break;
				case "look": Engine.Look(Console.Out); break;
				// Quit sets Engine.Quitting, which ends this loop at its next check.
				case "quit": Application.Quit(); break;
				default: Console.Error.WriteLine("unknown command: " + line); break;
			}
		}
	}
}
