// Stand-in for the Unity engine (not Unity's code): values, textures with real pixels, and IMGUI without a screen:
// every GUI call of the frame is kept for `look`, buttons answer the mouse as Unity's do.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }

		// Unity と同じく近ければ等しい
		public static bool operator ==(Color lhs, Color rhs)
		{
			float dr = lhs.r - rhs.r, dg = lhs.g - rhs.g, db = lhs.b - rhs.b, da = lhs.a - rhs.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Color c && this == c; }
		/// <summary>
		/// Every color hashes to 0 in this stub, unlike Unity, which hashes the four components.
		/// </summary>
		public override int GetHashCode() { return 0; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	// 画素は Unity と同じく下の行から
	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			width = img.Width;
			height = img.Height;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					pixels[y * width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					int i = ((height - 1 - y) * width + x) * 4;
					data[i] = Byte(c.r); data[i + 1] = Byte(c.g); data[i + 2] = Byte(c.b); data[i + 3] = Byte(c.a);
				}
			var stream = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		internal static byte Byte(float v) { return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255); }

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat) { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
			else { x = Math.Clamp(x, 0, width - 1); y = Math.Clamp(y, 0, height - 1); }
			return y * width + x;
		}

		public Color GetPixel(int x, int y) { return width * height == 0 ? Color.clear : pixels[Index(x, y)]; }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
			return block;
		}

		public void SetPixel(int x, int y, Color color) { if (width * height > 0) pixels[Index(x, y)] = color; }
		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
		}

		/// <summary>
		/// Does nothing in this stub, since the pixels live only in the array; Unity's Apply
		/// uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Sprite() { }

		/// <summary>
		/// Keeps only the texture and drops rect, pivot and pixelsPerUnit, whereas a Unity sprite
		/// covers just that rect, with that pivot and scale.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture }; }
	}

	public class Font : Object { }
	public class GUISkin : Object { }

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public Font font { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public bool richText { get; set; }
		public bool wordWrap { get; set; }
		public int fontSize { get; set; }
	}

	public class GUIContent
	{
		internal Texture image;
		internal string text = "", tooltip = "";
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public static class GUI
	{
		internal static List<string> calls = new List<string>();
		static bool used;
		static string sliderHot;
		static readonly Stack<(Rect clip, Vector2 shift)> views = new Stack<(Rect, Vector2)>();

		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";

		internal static void BeginFrame() { calls = new List<string>(); used = false; }
		internal static void BeginCall() { tooltip = ""; depth = 0; views.Clear(); }

		internal static string Describe(Texture t)
		{
			string s = t.width + "x" + t.height;
			if (t is Texture2D t2 && t.width * t.height > 0)
			{
				Color c = t2.GetPixel(0, t.height - 1);
				s += " #" + ToHex(c.r) + ToHex(c.g) + ToHex(c.b) + ToHex(c.a);
			}
			return s;
		}

		static string ToHex(float v) { return Texture2D.Byte(v).ToString("x2"); }

		static Rect Place(Rect r)
		{
			foreach (var v in views) { r.x += v.shift.x; r.y += v.shift.y; }
			return r;
		}

		// マウスがその矩形 (スクロールビューの中なら見える部分) の上にあるか
		static bool Over(Rect r)
		{
			Vector2 m = Input.GuiMouse;
			foreach (var v in views) if (!v.clip.Contains(m)) return false;
			return r.Contains(m);
		}

		static void Record(string kind, Rect r, string text, Texture image)
		{
			string line = kind + " " + r.x + "," + r.y + " " + r.width + "x" + r.height + " depth " + depth;
			if (!string.IsNullOrEmpty(text)) line += " \"" + text.Replace("\n", "\\n") + "\"";
			if (image != null) line += " tex " + Describe(image);
			calls.Add(line);
		}

		/// <summary>
		/// The style is ignored in this stub; Unity uses it to draw the button and lay out its
		/// content.
		/// </summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Rect r = Place(position);
			Record("Button", r, content.image != null ? content.tooltip : content.text + (content.tooltip != "" ? " tip " + content.tooltip : ""), content.image);
			if (!Over(r)) return false;
			if (!string.IsNullOrEmpty(content.tooltip)) tooltip = content.tooltip;
			if (used || !Input.AnyMouseUp) return false;
			used = true;
			return true;
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			Rect r = Place(position);
			Record("Label", r, content.image != null ? content.tooltip : content.text, content.image);
			if (Over(r) && !string.IsNullOrEmpty(content.tooltip)) tooltip = content.tooltip;
		}

		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", Place(position), null, image); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", Place(position), text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", Place(position), null, image); }

		// つまみは押した所から離すまでマウスに付いてくる
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Rect r = Place(position);
			string key = r.x + "," + r.y;
			if (Input.MouseDown0 && Over(r)) sliderHot = key;
			if (!Input.MouseHeld0) sliderHot = null;
			if (sliderHot == key && r.width > 0)
				value = leftValue + Math.Clamp((Input.GuiMouse.x - r.x) / r.width, 0f, 1f) * (rightValue - leftValue);
			Record("Slider", r, value.ToString("0.##"), null);
			return value;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// Unity と同じく中身の範囲に収める
			scrollPosition.x = Math.Clamp(scrollPosition.x, 0, Math.Max(viewRect.width - position.width, 0));
			scrollPosition.y = Math.Clamp(scrollPosition.y, 0, Math.Max(viewRect.height - position.height, 0));
			Rect r = Place(position);
			Record("ScrollView", r, scrollPosition.x + "," + scrollPosition.y, null);
			views.Push((r, new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y)));
			// Only clamps the given position in this stub; Unity also draws scroll bars and moves
			// the position when the user drags them or turns the wheel.
			return scrollPosition;
		}

		public static void EndScrollView() { if (views.Count > 0) views.Pop(); }
	}
}
