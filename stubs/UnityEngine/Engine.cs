// Stand-in for the Unity engine (not Unity's code): the player loop, scenes, time, input, the screen and the
// static services the scripts call. Driven by the start (Program.cs), which feeds input and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string GameFolder = ".";
		public static bool Quitting;
		internal static string pendingScene;
		internal static int frame;

		public static void Report(Exception e) { Console.Error.WriteLine(e); }

		// シーンを組み立てる: 残す物以外を消してから表を呼ぶ
		public static void LoadScene(string name)
		{
			objects.RemoveAll(o => !o.keep);
			Console.WriteLine("scene " + name);
			Scenes[name]();
		}

		public static void Frame()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.gameObject.activeSelf) { mb.started = true; mb.Send("Start"); }
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.gameObject.activeSelf)
				{
					mb.Send("Update");
					foreach (var r in mb.routines.ToList())
						if (!mb.Step(r)) mb.routines.Remove(r);
				}
			GUI.BeginFrame();
			// 入力は手前 (depth の小さい順) から
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.started && b.gameObject.activeSelf && b.Has("OnGUI")).OrderBy(b => b.depth).ToList())
			{
				GUI.BeginCall();
				mb.Send("OnGUI");
				mb.depth = GUI.depth;
			}
			Input.EndFrame();
			frame++;
			if (pendingScene != null && !Quitting)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).ToList();
		}

		// look: 最後のフレームの GUI, 表示中の Image, 鳴っている AudioSource
		public static void Look(TextWriter w)
		{
			w.WriteLine("Screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " window"));
			foreach (string line in GUI.calls) w.WriteLine(line);
			foreach (GameObject go in objects.Where(o => o.activeSelf))
				foreach (Component c in go.components)
				{
					if (c is UI.Image img && img.sprite != null && img.sprite.texture != null)
						w.WriteLine("Image " + go.name + " sprite " + GUI.Describe(img.sprite.texture) + " alpha " + img.color.a.ToString("0.##"));
					if (c is AudioSource src && src.isPlaying)
						w.WriteLine("Audio " + go.name + " " + src.clip.name + " volume " + src.volume.ToString("0.##"));
				}
		}
	}

	public static class Application
	{
		public static string dataPath { get { return Path.GetFullPath(Engine.GameFolder) + "/Game_Data"; } }
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// Prints the address on standard output instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			if (Engine.Quitting) return;
			Engine.Quitting = true;
			foreach (MonoBehaviour mb in Engine.Behaviours()) mb.Send("OnApplicationQuit");
		}

		// 描画機がないので画面の大きさの空の PNG
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at one sixtieth of a second per frame here; Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return Engine.frame / 60f; } }
		/// <summary>
		/// Counts frames like time rather than wall-clock seconds as in Unity, so it stands still
		/// while no frame runs.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.frame / 60f; } }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mheld = new bool[3], mdown = new bool[3], mup = new bool[3];
		static float wheel;
		public static Vector3 mousePosition { get; private set; }

		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void MousePress(int b) { if (!mheld[b]) mdown[b] = true; mheld[b] = true; }
		public static void MouseRelease(int b) { if (mheld[b]) mup[b] = true; mheld[b] = false; }
		public static void Move(float x, float y) { mousePosition = new Vector3(x, Screen.height - y, 0); }
		public static void Wheel(float notches) { wheel = notches * 0.1f; }

		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); wheel = 0;
			Array.Clear(mdown); Array.Clear(mup);
		}

		internal static Vector2 GuiMouse { get { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); } }
		internal static bool AnyMouseUp { get { return mup.Any(b => b); } }
		internal static bool MouseDown0 { get { return mdown[0]; } }
		internal static bool MouseHeld0 { get { return mheld[0]; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mheld[button]; }
		public static bool GetMouseButtonDown(int button) { return mdown[button]; }
		public static bool GetMouseButtonUp(int button) { return mup[button]; }
		public static bool anyKey { get { return held.Count > 0 || mheld.Any(b => b); } }
		public static bool anyKeyDown { get { return down.Count > 0 || mdown.Any(b => b); } }
		/// <summary>
		/// Only the Mouse ScrollWheel axis is modelled here; any other name reads 0.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0; }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// 1920x1080 の画面に 1280x720 の窓
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; } = File.Exists(Kept) && File.ReadAllText(Kept) == "True";
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		// Unity のプレイヤーと同じく, 全画面かどうかは次の起動へ残る
		static string Kept { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "fullscreen"); } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			Directory.CreateDirectory(Path.GetDirectoryName(Kept));
			File.WriteAllText(Kept, fullscreen.ToString());
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only: unlike Unity's PlayerPrefs, nothing is written to disk, so values
		/// are gone when the process ends.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, where Unity writes to its console and player log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run draws the same numbers; Unity seeds its generator anew at
		/// start-up.
		/// </summary>
		static readonly System.Random random = new System.Random(0);
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
}
